/*
 * Moves the camera rig to the point this object stands for when it is clicked. The target is this
 * object's name, and the start is the flowchart's currentPoint. The route is the iTweenPath named
 * "start-target", or "target-start" reversed if that is missing. The camera first turns toward the
 * second path node, then follows the path while Pivot slides locally. isMoving stays true until
 * the path tween completes, which blocks new clicks and camera rotation. The start point's
 * collider is then re-enabled and the target's disabled.
 */
using UnityEngine;
using Fungus;

public class MoveControlScript : MonoBehaviour
{
    private Vector3[] path;
    public Flowchart flowchart;
    private string startPoint;
    private string targetPoint;

    public GameObject MovingCamera;
    public GameObject Pivot;

    public float pivotDistance = -0.7f;
    public bool lookTarget = false;
    public float time = 2f;

    private bool isMoving = false;

    // Use this for initialization
    void Start()
    {
        // The object's name must match both the path names and a child under /Points.
        targetPoint = this.gameObject.name;
    }

    void OnMouseDown()
    {
        isMoving = flowchart.GetBooleanVariable("isMoving");
        if (isMoving) return;

        Move();
    }

    void Move()
    {

        SetStartPoint();
        Debug.Log(startPoint + " / " + targetPoint);

        // Clicking the point already occupied does nothing.
        if (startPoint == targetPoint)
        {
            Debug.Log("Not Moving");
            return;
        }

        SetPath();

        if (path != null)
        {
            // Duration grows with the straight-line distance between the path's ends; 10 units
            // gives 2.25 seconds.
            float distance = Vector3.Distance(path[0], path[path.Length - 1]);
            time = distance * 0.2f + 0.25f;

            float delay = 0.25f;

            Debug.Log("distance : " + distance);
            // The path needs at least two nodes. The look target's y is set to 0, so the initial
            // turn happens at ground level.
            Vector3 vector = path[1];
            vector = new Vector3(vector.x, 0f, vector.z);

            if (distance > 0)
            {
                iTween.LookTo(MovingCamera, iTween.Hash("looktarget", vector, "time", delay, "easetype", iTween.EaseType.easeInQuad));
                iTween.MoveTo(Pivot, iTween.Hash("delay", delay, "z", pivotDistance, "islocal", true, "time", time, "easetype", iTween.EaseType.easeInQuad));
                // iTween calls SetNotMoving by name on this object when the path ends, so that
                // method name must stay.
                iTween.MoveTo(MovingCamera, iTween.Hash("delay", delay, "path", path, "orienttopath", true, "time", time, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "SetNotMoving", "oncompletetarget", this.gameObject));
                if (lookTarget)
                {
                    // Once the delay and travel time have passed, the camera turns to face this
                    // point.
                    iTween.LookTo(MovingCamera, iTween.Hash("looktarget", this.transform, "delay", delay + time, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));

                }
                SetMoving();
            }

            // currentPoint and the colliders update at once, while the tween is still running, and
            // also when the distance is zero.
            SetCurrentPoint();
            ResetPositions();
        }
    }

    void SetStartPoint()
    {

        startPoint = flowchart.GetStringVariable("currentPoint");

        if (startPoint == null)
        {
            // An unset currentPoint is treated as "OfficeDoor".
            startPoint = "OfficeDoor";
        }

        Debug.Log("StartPoint : " + startPoint);
    }

    void SetMoving()
    {
        flowchart.SetBooleanVariable("isMoving", true);
    }

    void SetNotMoving()
    {
        flowchart.SetBooleanVariable("isMoving", false);
    }

    void SetPath()
    {
        string routeName = startPoint + "-" + targetPoint;
        path = iTweenPath.GetPath(routeName);
        Debug.Log(routeName + " : " + path);

        if (path == null)
        {
            routeName = targetPoint + "-" + startPoint;
            // If neither route name exists, path stays null and Move stops.
            path = iTweenPath.GetPathReversed(routeName);
            Debug.Log("Reverse Path : " + routeName);
        }
        else
        {

            Debug.Log("Right Path : " + routeName);
        }
    }

    void SetCurrentPoint()
    {
        flowchart.SetStringVariable("currentPoint", targetPoint);
    }

    void ResetPositions()
    {
        // Both points must exist under /Points and carry a BoxCollider. Disabling the target's
        // collider stops clicks on the occupied point.
        GameObject.Find("/Points/" + startPoint).GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("/Points/" + targetPoint).GetComponent<BoxCollider>().enabled = false;
    }

    void FindPath()
    {
        path = iTweenPath.GetPath("Path");
    }
}
