using UnityEngine;

/// <summary>
/// Holds no behaviour yet; both Unity callbacks are empty, so attaching it changes nothing at
/// runtime.
/// </summary>
public class MainCameraScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
