/*
 * Each frame compares this object's child count with the last one seen. When it changes, every
 * object in _colObjects is switched on if there are no children and off otherwise.
 */
using UnityEngine;

public class ItemInfoHideCol : MonoBehaviour
{
    public GameObject[] _colObjects;
    public int _childCount;

    void Start()
    {
        // Because the count starts at 0, the first frame that has children switches the objects
        // off.
        _childCount = 0;
    }

    void Update()
    {
        int curChild = transform.childCount;

        if (_childCount != curChild)
        {
            _childCount = curChild;
            if (_childCount == 0)
            {
                for (int index = 0; index < _colObjects.Length; index++)
                {
                    _colObjects[index].SetActive(true);
                }
            }
            else
            {
                for (int index = 0; index < _colObjects.Length; index++)
                {
                    _colObjects[index].SetActive(false);
                }
            }
        }

    }
}
