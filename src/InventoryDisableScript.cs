/*
 * Clears the camera's inventory click lock whenever this object is disabled.
 */
using UnityEngine;

public class InventoryDisableScript : MonoBehaviour
{

    public MoveCameraScript _camTouchScripts;
    void OnDisable()
    {
        _camTouchScripts._invenOpenObjClickLock = false;
    }

}
