/*
 * Drives the movement scene with taps and drags, then checks the flowchart's isMoving and
 * currentPoint variables, the point colliders, and the camera's position and rotation. Each test
 * builds a fresh scene and runs one frame before acting, then uses Play.For to check arrival and
 * drift at set times.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    static bool Moving(Scenes.Movement scene) => scene.Flowchart.GetBooleanVariable("isMoving");

    static void Tap(string point) => GameObject.Find("/Points/" + point).SendMessage("OnMouseDown");

    static bool Collider(string point) => GameObject.Find("/Points/" + point).GetComponent<BoxCollider>().enabled;

    /// <summary>
    /// Maps Unity's 0 to 360 degree Euler angles into -180 to 180, so 340 reads as -20 and turn
    /// limits can be compared as signed numbers.
    /// </summary>
    static float Signed(float angle) => angle > 180f ? angle - 360f : angle;

    [Fact]
    public void TapOnAPointWalksThePathThereAndTheReversedPathBack()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Engine.Frame(Play.Frame);

        Tap("Desk");

        Assert.True(Moving(scene));
        // currentPoint changes at the tap, before the walk ends; the destination's collider is
        // turned off and the collider of the point just left is turned on.
        Assert.Equal("Desk", scene.Flowchart.GetStringVariable("currentPoint"));
        Assert.True(Collider("OfficeDoor"));
        Assert.False(Collider("Desk"));
        // 0.25 s turn, then 0.2 s a unit of the 7.21 units from first to last node, plus 0.25 s.
        Play.For(1.92f);
        Assert.True(Moving(scene));
        // The walk totals 0.25 + 0.2 × 7.21 + 0.25 = 1.942 s, so it is still running at 1.92 s and
        // has finished by 1.96 s.
        Play.For(0.04f);
        Assert.False(Moving(scene));
        Assert.Equal("(4.00, 1.60, 6.00)", scene.MovingCamera.transform.position.ToString());
        Assert.Equal(-0.7f, scene.Pivot.transform.localPosition.z, 3);

        Tap("OfficeDoor");
        Play.For(1f);
        Assert.True(Moving(scene));
        Assert.True(scene.MovingCamera.transform.position.x < 4f);
        Play.For(1f);
        Assert.False(Moving(scene));
        Assert.Equal("(0.00, 1.60, 0.00)", scene.MovingCamera.transform.position.ToString());
        Assert.False(Collider("OfficeDoor"));
        Assert.True(Collider("Desk"));
    }

    [Fact]
    public void TapOnTheCurrentPointOrWhileMovingDoesNothing()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Engine.Frame(Play.Frame);

        // Tapping the point the camera already stands on logs Not Moving and adds no iTween to the
        // camera.
        Assert.Contains("Not Moving", Play.Log(() => Tap("OfficeDoor")));
        Assert.False(Moving(scene));
        Assert.Null(scene.MovingCamera.GetComponent<iTween>());

        // Forcing isMoving true makes a tap on another point change nothing.
        scene.Flowchart.SetBooleanVariable("isMoving", true);
        Tap("Desk");
        Assert.Equal("OfficeDoor", scene.Flowchart.GetStringVariable("currentPoint"));
        Assert.Null(scene.MovingCamera.GetComponent<iTween>());
    }

    [Fact]
    public void DragTurnsTheCameraWhichDriftsOnAndSlowsAfterRelease()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Engine.Frame(Play.Frame);

        Play.Drag(-10f, 0f, 5);
        float yaw = Signed(scene.Look.transform.eulerAngles.y);
        Assert.True(yaw > 1f);

        Engine.Frame(Play.Frame);
        // first and second are the yaw gained in each of the two frames after release; both being
        // positive but shrinking shows a drift that slows.
        float first = Signed(scene.Look.transform.eulerAngles.y) - yaw;
        Engine.Frame(Play.Frame);
        float second = Signed(scene.Look.transform.eulerAngles.y) - yaw - first;
        Assert.True(first > 0f && second > 0f && second < first);
    }

    [Fact]
    public void PitchStaysWithinTwentyDegreesUnderALongDrag()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Engine.Frame(Play.Frame);

        Play.Drag(0f, -50f, 50);
        Assert.Equal(20f, Signed(scene.Look.transform.eulerAngles.x), 3);
        Play.Drag(0f, 50f, 100);
        Assert.Equal(-20f, Signed(scene.Look.transform.eulerAngles.x), 3);
    }

    [Fact]
    public void NothingTurnsWhileMovingOrAfterCanNotMoveUntilCanMove()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Engine.Frame(Play.Frame);

        scene.Flowchart.SetBooleanVariable("isMoving", true);
        Play.Drag(-10f, 0f, 5);
        Assert.Equal(0f, scene.Look.transform.eulerAngles.y);

        scene.Flowchart.SetBooleanVariable("isMoving", false);
        // With isMoving cleared, CanNotMove on its own still blocks turning until CanMove is sent.
        scene.Look.gameObject.SendMessage("CanNotMove");
        Play.Drag(-10f, 0f, 5);
        Assert.Equal(0f, scene.Look.transform.eulerAngles.y);

        scene.Look.gameObject.SendMessage("CanMove");
        Play.Drag(-10f, 0f, 5);
        Assert.True(scene.Look.transform.eulerAngles.y > 1f);
    }
}
