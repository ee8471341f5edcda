// The start: plays the engine's part for the title scene, then for MovementScene, frame by frame.
using UnityEngine;
using UnityEngine.UI;

const float frame = 1f / 30f;

// Builds the title objects. Their Start methods run only at the first Engine.Frame below.
Scenes.Title title = Scenes.TitleScene();
Engine.Frame(frame);
Debug.Log("Language chosen : " + title.Localization.activeLanguage);
title.MoveTitle.Move();
// Runs about 63 frames of 1/30 s, roughly 2.1 s of play, before reading where the title ended up.
for (float t = 0f; t < 2.1f; t += frame)
{
    Engine.Frame(frame);
}
Debug.Log("Title at " + title.MoveTitle.transform.localPosition);
title.Intro.StartGame();
// Keeps running frames until the level name reads MovementScene.
while (Application.loadedLevelName != "MovementScene")
{
    Engine.Frame(frame);
}
Debug.Log("start_bg alpha : " + title.StartBg.GetComponent<Image>().color.a);

// Building the next scene empties the engine's roots, so the title objects are gone from here on.
Scenes.Movement scene = Scenes.MovementScene();
Engine.Frame(frame);
// Sends OnMouseDown straight to the Desk point's scripts, as a click on it would.
GameObject.Find("/Points/Desk").SendMessage("OnMouseDown");
Debug.Log("isMoving : " + scene.Flowchart.GetBooleanVariable("isMoving"));
// Runs frames until the flowchart's isMoving reads false again.
while (scene.Flowchart.GetBooleanVariable("isMoving"))
{
    Engine.Frame(frame);
}
Debug.Log("Move ended at " + scene.MovingCamera.transform.position + ", currentPoint : " + scene.Flowchart.GetStringVariable("currentPoint")
    + ", isMoving : " + scene.Flowchart.GetBooleanVariable("isMoving"));

scene.Inventory.OpenInventory();
Debug.Log("Inventory open, frame at " + scene.Inventory.Frame.GetComponent<RectTransform>().anchoredPosition3D);
scene.Inventory.PageDown();
Debug.Log("Paged down, content at " + scene.Inventory.Content.GetComponent<RectTransform>().anchoredPosition3D
    + ", up arrow : " + scene.Inventory.UpperMoreArrow.activeSelf + ", down arrow : " + scene.Inventory.DownMoreArrow.activeSelf);
scene.Inventory.CloseInventory();
Debug.Log("Inventory closed, frame at " + scene.Inventory.Frame.GetComponent<RectTransform>().anchoredPosition3D);
