/*
 * Rotates this object by touch drag with momentum. While a finger drags, the speed follows its
 * movement and is smoothed into an average. On release that average carries on and decays toward
 * zero. Update skips rotation while canMove is false, while the inventory lock is set, or while
 * the flowchart's isMoving is true. After each rotation, pitch is clamped to ±20° around level and
 * roll is zeroed.
 */
using UnityEngine;
using Fungus;

public class MoveCameraScript : MonoBehaviour
{
    public Flowchart flowchart;
    public bool canMove = true;
    /// <summary>
    /// InventoryControlScript sets this while the inventory is open, and InventoryDisableScript
    /// clears it.
    /// </summary>
    public bool _invenOpenObjClickLock = false;

    public float rotationSpeed = 2f;
    public float lerpSpeed = 5f;

    private bool isDragging, isMoving;
    private Vector3 mouseOrigin;

    /// <summary>
    /// theSpeed is the rotation applied each frame; avgSpeed is the smoothed drag speed that
    /// becomes the release velocity.
    /// </summary>
    private Vector3 theSpeed, avgSpeed;
    Vector3 targetSpeedX;

    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        if (!canMove) return;
        if (_invenOpenObjClickLock) return;
        isMoving = flowchart.GetBooleanVariable("isMoving");
        if (isMoving) return;

        Rotate_Mobile();
    }

    private void Rotate_Mobile()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Debug.Log("touch begin");
                isDragging = true;
                theSpeed = Vector3.zero;
                avgSpeed = Vector3.zero;
            }
        }

        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved && isDragging)
            {
                Debug.Log("touch moved");
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                Debug.Log("delta : " + delta);

                // Both axes are negated. The x component drives yaw about the camera's up axis,
                // and y drives pitch about its right axis.
                theSpeed = new Vector3(-delta.x, -delta.y, 0);
                // With a factor of deltaTime × 10 at 60 fps, the average moves about 17% of the
                // way toward the current speed each frame.
                avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 10);
            }
        }

        // On release the smoothed speed is handed over once, then decays by deltaTime × lerpSpeed.
        // At 60 fps with 5 that is about 8% per frame.
        if (Input.touchCount == 0)
        {
            if (isDragging)
            {
                theSpeed = avgSpeed;
                isDragging = false;
            }
            theSpeed = Vector3.Lerp(theSpeed, Vector3.zero, Time.deltaTime * lerpSpeed);
        }

        this.transform.Rotate(Camera.main.transform.up * theSpeed.x * rotationSpeed, Space.World);
        this.transform.Rotate(Camera.main.transform.right * theSpeed.y * rotationSpeed, Space.World);
        ClampRotation(-20f, 20f, 0f);
    }

    private void Rotate_Editor()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isDragging = true;
            theSpeed = Vector3.zero;
            avgSpeed = Vector3.zero;
        }

        if (Input.GetMouseButton(0) && isDragging)
        {
            // Unlike the touch path, the mouse Y axis is not negated here.
            theSpeed = new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            avgSpeed = Vector3.Lerp(avgSpeed, theSpeed, Time.deltaTime * 10);
        }
        else
        {
            if (isDragging)
            {
                theSpeed = avgSpeed;
                isDragging = false;
            }

            theSpeed = Vector3.Lerp(theSpeed, Vector3.zero, Time.deltaTime * lerpSpeed);
        }

        this.transform.Rotate(Camera.main.transform.up * theSpeed.x * rotationSpeed, Space.World);
        this.transform.Rotate(Camera.main.transform.right * theSpeed.y * rotationSpeed, Space.World);
        ClampRotation(-20f, 20f, 0f);
    }

    void CanMove()
    {
        canMove = true;
    }

    void CanNotMove()
    {
        canMove = false;
    }

    /// <summary>
    /// Shifts the x angle so the clamp centre sits at 180, wraps it into 0–360 and subtracts 180 to
    /// get a signed offset. It then clamps the offset and rebuilds the rotation with z set to 0.
    /// For example, x 40 gives -140, wraps to 220, becomes 40, clamps to 20, and ends as 380, which
    /// is 20. An x of 350 stays 350.
    /// </summary>
    void ClampRotation(float minAngle, float maxAngle, float clampAroundAngle = 0.0f)
    {
        clampAroundAngle += 180;

        float localAngle;

        localAngle = this.transform.rotation.eulerAngles.x - clampAroundAngle;
        localAngle = WrapAngle(localAngle);
        localAngle -= 180;

        localAngle = Mathf.Clamp(localAngle, minAngle, maxAngle);

        localAngle += 180;

        this.transform.rotation = Quaternion.Euler(localAngle + clampAroundAngle, this.transform.rotation.eulerAngles.y, 0);
    }

    /// <summary>
    /// Returns the angle in the range 0 to just under 360.
    /// </summary>
    float WrapAngle(float angle)
    {
        while (angle < 0) angle += 360;
        return Mathf.Repeat(angle, 360);
    }

}
