using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene is the engine's one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public const float Frame = 0.02f;

    public static void For(float seconds)
    {
        for (float t = Frame; t <= seconds + 0.001f; t += Frame)
        {
            Engine.Frame(Frame);
        }
    }

    /// <summary>
    /// A touch that begins, moves by the delta for the frames, then lifts.
    /// </summary>
    public static void Drag(float dx, float dy, int frames)
    {
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frame(Frame);
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(dx, dy) } };
        For(frames * Frame);
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// What the scripts log while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
