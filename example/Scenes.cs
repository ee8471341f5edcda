// The engine's part: builds the title scene and MovementScene with the stand-in, with the objects
// at the paths the scripts look up and the inspector fields set as the editor would.
using System;
using Fungus;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// What TitleScene hands back, so callers reach the scene's scripts without Find.
    /// </summary>
    public record Title(LanguageControl Language, Localization Localization, MoveTitle MoveTitle, IntroControl Intro, GameObject StartBg);

    public record Movement(Flowchart Flowchart, GameObject MovingCamera, GameObject Pivot, MoveCameraScript Look, InventoryControlScript Inventory);

    /// <summary>
    /// Passed to Make so that the new object's transform is a RectTransform, as UI objects have.
    /// </summary>
    static readonly Type Rect = typeof(RectTransform);
    /// <summary>
    /// Shared with the tests, which find the inventory's parts under these paths.
    /// </summary>
    public const string Wrapper = "/UI/Inventory/InventorySizeWrapper";
    public const string Content = Wrapper + "/Frame/ScrollView/Content";

    /// <summary>
    /// Makes the object at the path, under its parent, with the given components.
    /// </summary>
    public static GameObject Make(string path, params Type[] types)
    {
        // Splits the path at its last slash. For example, "/Canvas/Title" gives cut 7, the name
        // Title and the parent "/Canvas". A root path such as "/Paths" gives cut 0 and no parent.
        int cut = path.LastIndexOf('/');
        GameObject obj = new GameObject(path.Substring(cut + 1), types);
        if (cut > 0)
        {
            // The parent must already exist, or Find gives null and .transform throws. For this
            // reason every caller makes parents before their children.
            obj.transform.SetParent(GameObject.Find(path.Substring(0, cut)).transform);
        }
        return obj;
    }

    public static Title TitleScene()
    {
        // Clears the previous scene first. No Start runs here; the scripts start at the next
        // Engine.Frame, after every field below has been set.
        Engine.NewScene();
        Localization localization = Make("/Localization").AddComponent<Localization>();
        Make("/Canvas", Rect);
        LanguageControl language = Make("/Canvas/Language", Rect).AddComponent<LanguageControl>();
        language.KoreanButton = Make("/Canvas/Language/KoreanButton", Rect, typeof(Image));
        language.EnglishButton = Make("/Canvas/Language/EnglishButton", Rect, typeof(Image));
        MoveTitle title = Make("/Canvas/Title", Rect).AddComponent<MoveTitle>();
        // The title starts at y 800, and its target object sits at y 200.
        title.transform.localPosition = new Vector3(0f, 800f, 0f);
        title.target = Make("/Canvas/TitleTarget", Rect);
        title.target.transform.localPosition = new Vector3(0f, 200f, 0f);
        IntroControl intro = Make("/Canvas/Intro", Rect).AddComponent<IntroControl>();
        intro.start_bg = Make("/Canvas/start_bg", Rect, typeof(Image));
        // start_bg begins fully transparent and inactive.
        intro.start_bg.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        intro.start_bg.SetActive(false);
        return new Title(language, localization, title, intro, intro.start_bg);
    }

    public static Movement MovementScene()
    {
        Engine.NewScene();
        Flowchart flowchart = Make("/Flowchart").AddComponent<Flowchart>();
        // currentPoint starts at OfficeDoor and isMoving starts false.
        flowchart.SetStringVariable("currentPoint", "OfficeDoor");
        flowchart.SetBooleanVariable("isMoving", false);
        iTweenPath path = Make("/Paths").AddComponent<iTweenPath>();
        path.pathName = "OfficeDoor-Desk";
        // The legs are 3 and 5 units long, 8 in all. The camera is then placed on node 0.
        path.nodes = new[] { new Vector3(0f, 1.6f, 0f), new Vector3(0f, 1.6f, 3f), new Vector3(4f, 1.6f, 6f) };

        GameObject movingCamera = Make("/MovingCamera");
        movingCamera.transform.position = path.nodes[0];
        GameObject pivot = Make("/MovingCamera/Pivot");
        // This is the only Camera in the scene, so Camera.main finds it.
        MoveCameraScript look = Make("/MovingCamera/Pivot/Main Camera", typeof(Camera)).AddComponent<MoveCameraScript>();
        look.flowchart = flowchart;

        Make("/Points");
        foreach (string name in new[] { "OfficeDoor", "Desk" })
        {
            // Both points share the one flowchart, camera and pivot.
            MoveControlScript point = Make("/Points/" + name, typeof(BoxCollider)).AddComponent<MoveControlScript>();
            point.flowchart = flowchart;
            point.MovingCamera = movingCamera;
            point.Pivot = pivot;
        }
        // The collider of the current point, OfficeDoor, is turned off, so only Desk can take the
        // click.
        GameObject.Find("/Points/OfficeDoor").GetComponent<BoxCollider>().enabled = false;

        // Parents are listed before their children, as Make needs.
        foreach (string name in new[] { "/UI", "/UI/Inventory", Wrapper, Wrapper + "/Frame", Wrapper + "/Frame/ScrollView", Content,
            Content + "/Bag", Content + "/Border", Wrapper + "/Frame/UpperMoreArrow", Wrapper + "/Frame/DownMoreArrow", Wrapper + "/Icons",
            Wrapper + "/Template", Wrapper + "/Template/BorderTemplate", Wrapper + "/ButtonOpenInventory", Wrapper + "/ButtonCloseInventory",
            "/UI/Inventory/DragZone", "/UI/Inventory/Items", "/UI/Inventory/ItemWindow" })
        {
            Make(name, Rect);
        }
        Make("/UI/Inventory/ItemDescription", Rect, typeof(Text));
        Make("/UI/Inventory/desc_bg", Rect, typeof(Image));
        for (int i = 1; i <= 5; i++)
        {
            // Makes five items in the bag, each with a 2D collider and Item2DControlScript, plus
            // one BorderLine per item. The border lines share one name, so Find by path reaches
            // only the first.
            Make(Content + "/Bag/Item" + i, Rect, typeof(BoxCollider2D), typeof(Item2DControlScript));
            Make(Content + "/Border/BorderLine", Rect);
        }
        // Only InventorySizeWrapper and DragZone are assigned here. The tests expect the script's
        // Start to find the other parts, such as Frame, under them.
        InventoryControlScript inventory = GameObject.Find("/UI/Inventory").AddComponent<InventoryControlScript>();
        inventory.InventorySizeWrapper = GameObject.Find(Wrapper);
        inventory.DragZone = GameObject.Find("/UI/Inventory/DragZone");
        return new Movement(flowchart, movingCamera, pivot, look, inventory);
    }
}
