using UnityEngine;

public class MiaFanPuzzleScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Despite the name, this rotates nothing. It reports whether the tile's z angle rounds to a
    /// multiple of 360, so 358 or 44 degrees count as upright.
    /// </summary>
    public bool RotateTile(GameObject tile)
    {
        int nRotation = (int)Mathf.Round(tile.transform.eulerAngles.z / 90f);

        if (nRotation % 4 == 0)
        {
            return true;
        }

        return false;
    }

}
