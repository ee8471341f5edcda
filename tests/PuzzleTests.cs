/*
 * Calls single methods of the desk, fan and marker scripts on objects built by hand. It then
 * checks what those calls leave behind: active flags, flowchart variables, the list of executed
 * blocks, a tile's upright result and a marker's canvas position.
 */
using System;
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    /// <summary>
    /// Starts an empty scene and wires a new flowchart into the desk, so executedBlocks lists only
    /// what the test's own call ran.
    /// </summary>
    static LukeDeskScript LukeDesk()
    {
        Engine.NewScene();
        LukeDeskScript desk = new GameObject("LukeDesk").AddComponent<LukeDeskScript>();
        desk.LukeDeskFlowChart = new GameObject("Flowchart").AddComponent<Flowchart>();
        return desk;
    }

    [Fact]
    public void CloseNoteHidesTheNotesAndActivatesThePoints()
    {
        LukeDeskScript desk = LukeDesk();
        GameObject[] shown = Enumerable.Range(0, 7).Select(i => new GameObject("note" + i)).ToArray();
        (desk.bg, desk.note1, desk.note2, desk.note3, desk.note4, desk.note5, desk.note6) = (shown[0], shown[1], shown[2], shown[3], shown[4], shown[5], shown[6]);

        desk.CloseNote();

        Assert.True(shown.All(o => !o.activeSelf));
        // All seven objects, the background and six notes, end inactive, and Activate Points is
        // the only block run.
        Assert.Equal(new[] { "Activate Points" }, desk.LukeDeskFlowChart.executedBlocks);
    }

    [Fact]
    public void CheckPWHandsTheTypedTextToThePasswordCheck()
    {
        LukeDeskScript desk = LukeDesk();
        desk.ComputerPassword = new GameObject("ComputerPassword", typeof(InputField));
        desk.ComputerPassword.GetComponent<InputField>().text = "0412";

        desk.CheckPW();

        Assert.Equal("0412", desk.LukeDeskFlowChart.GetStringVariable("tmp_password"));
        // The typed text lands in tmp_password, and Password Check is the only block run.
        Assert.Equal(new[] { "Password Check" }, desk.LukeDeskFlowChart.executedBlocks);
    }

    [Fact]
    public void ToggleBtnSetsListCoffeeOrElseListCatTower()
    {
        LukeDeskScript desk = LukeDesk();
        GameObject coffee = new GameObject("Toggle", typeof(Toggle));
        coffee.transform.SetParent(new GameObject("ListCoffee").transform);
        coffee.GetComponent<Toggle>().isOn = true;
        GameObject catTower = new GameObject("Toggle", typeof(Toggle));
        catTower.transform.SetParent(new GameObject("ListCatTowerItem").transform);

        // The toggle's parent name picks the variable: a ListCoffee parent sets ListCoffee and a
        // ListCatTowerItem parent sets ListCatTower. Each is set to the toggle's isOn, and the
        // other variable keeps its value.
        desk.ToggleBtn(coffee);
        Assert.True(desk.LukeDeskFlowChart.GetBooleanVariable("ListCoffee"));
        Assert.False(desk.LukeDeskFlowChart.GetBooleanVariable("ListCatTower"));

        catTower.GetComponent<Toggle>().isOn = true;
        desk.ToggleBtn(catTower);
        Assert.True(desk.LukeDeskFlowChart.GetBooleanVariable("ListCatTower"));
        catTower.GetComponent<Toggle>().isOn = false;
        desk.ToggleBtn(catTower);
        Assert.False(desk.LukeDeskFlowChart.GetBooleanVariable("ListCatTower"));
        Assert.True(desk.LukeDeskFlowChart.GetBooleanVariable("ListCoffee"));
    }

    [Theory]
    [InlineData(44f, true)]
    [InlineData(358f, true)]
    [InlineData(90f, false)]
    public void RotateTileIsTrueWithin45DegreesOfAWholeTurn(float z, bool upright)
    {
        Engine.NewScene();
        GameObject tile = new GameObject("Tile");
        // 44 and 358 lie within 45 degrees of 0 or 360 and count as upright; 90 does not.
        tile.transform.eulerAngles = new Vector3(0f, 0f, z);

        Assert.Equal(upright, new GameObject("MiaFan").AddComponent<MiaFanPuzzleScript>().RotateTile(tile));
    }

    [Fact]
    public void MarkerSitsAtItsTargetsViewportPointOnTheCanvas()
    {
        Engine.NewScene();
        MoveToTargetUI marker = new GameObject("Marker", typeof(RectTransform)).AddComponent<MoveToTargetUI>();
        marker._canvas = (RectTransform)new GameObject("Canvas", typeof(RectTransform)).transform;
        marker._canvas.sizeDelta = new Vector2(1920f, 1080f);
        marker._camera = new GameObject("Camera").AddComponent<Camera>();
        marker._target = new GameObject("Target").transform;
        // With Unity's default 60 degree field of view, the visible half-height at depth 10 is 10
        // × tan 30°, so this target sits halfway up the upper half. That is viewport point (0.5,
        // 0.75), which on a 1920 × 1080 canvas is (960, 810) measured from its lower-left corner.
        marker._target.position = new Vector3(0f, 10f * MathF.Tan(MathF.PI / 6f) / 2f, 10f);

        Engine.Frame(Play.Frame);

        Assert.Equal("(960.00, 810.00)", marker._myTr.anchoredPosition.ToString());
    }
}
