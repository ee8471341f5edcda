// Replacement for the iTween plug-in (iTween, iTweenPath), written from what the scripts call.
// A tween is a component on its target that moves or turns it linearly over the engine's frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only declared: easetype is never read, so every tween runs linearly, unlike iTween.
    /// </summary>
    public enum EaseType
    {
        easeInQuad,
        easeInOutSine,
        easeOutBack
    }

    Hashtable args;
    bool look;
    float elapsed;
    bool running;
    Vector3[] points;
    Quaternion fromRotation, toRotation;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    public static void LookTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.look = true;
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    bool IsLocal => args["islocal"] is bool local && local;

    Vector3 Position
    {
        get => IsLocal ? transform.localPosition : transform.position;
        set
        {
            if (IsLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    static Quaternion LookAlong(Vector3 direction) =>
        Quaternion.Euler(-MathF.Asin(direction.y / direction.magnitude) * 180f / MathF.PI, MathF.Atan2(direction.x, direction.z) * 180f / MathF.PI, 0f);

    /// <summary>
    /// The start is read once the delay has passed, then the tween runs its time on a linear curve.
    /// </summary>
    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0f);
        if (elapsed < delay)
        {
            return;
        }
        if (!running)
        {
            running = true;
            Begin();
        }

        // Duration comes only from time, which defaults to one second. A speed argument is
        // ignored, unlike iTween.
        float t = Mathf.Clamp((elapsed - delay) / Number("time", 1f), 0f, 1f);
        if (look)
        {
            transform.rotation = Quaternion.Lerp(fromRotation, toRotation, t);
        }
        else
        {
            Follow(t);
        }

        if (t >= 1f)
        {
            Destroy(this);
            // Only the message name is sent; oncompleteparams is never passed, unlike iTween.
            if (args["oncomplete"] is string message)
            {
                GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
                receiver.SendMessage(message);
            }
        }
    }

    void Begin()
    {
        fromRotation = transform.rotation;
        if (look)
        {
            Vector3 target = args["looktarget"] is Transform lookTransform ? lookTransform.position : (Vector3)args["looktarget"];
            toRotation = LookAlong(target - transform.position);
        }
        else if (args["path"] is Vector3[] path)
        {
            points = path;
        }
        else
        {
            Vector3 end = args["position"] is Vector3 position ? position : Position;
            end = new Vector3(Number("x", end.x), Number("y", end.y), Number("z", end.z));
            points = new[] { Position, end };
        }
    }

    /// <summary>
    /// Places the object the share t of the way along its points, by distance.
    /// </summary>
    void Follow(float t)
    {
        float length = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            length += Vector3.Distance(points[i - 1], points[i]);
        }

        float along = t * length;
        for (int i = 1; i < points.Length; i++)
        {
            Vector3 step = points[i] - points[i - 1];
            if (along <= step.magnitude || i == points.Length - 1)
            {
                Position = step.magnitude > 0f ? points[i - 1] + step * Mathf.Clamp(along / step.magnitude, 0f, 1f) : points[i];
                if (args["orienttopath"] is bool orient && orient && step.magnitude > 0f)
                {
                    transform.rotation = LookAlong(step);
                }
                return;
            }
            along -= step.magnitude;
        }
    }
}

/// <summary>
/// A named path of nodes that a scene object holds.
/// </summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName;
    public Vector3[] nodes;

    static iTweenPath Named(string name) => FindObjectsOfType<iTweenPath>().FirstOrDefault(p => p.pathName == name);

    public static Vector3[] GetPath(string requestedName) => Named(requestedName)?.nodes.ToArray();

    public static Vector3[] GetPathReversed(string requestedName)
    {
        Vector3[] path = GetPath(requestedName);
        if (path != null)
        {
            Array.Reverse(path);
        }
        return path;
    }
}
