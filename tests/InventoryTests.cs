/*
 * Drives the inventory scripts in the MovementScene that Scenes builds. Most tests build the
 * scene, run one Engine.Frame so that every Start runs, then call a script's methods and check
 * positions, parents and active flags. Positions are compared as the two-decimal strings that
 * Vector2 and Vector3 print, which avoids exact float equality. The engine keeps its scene and
 * Screen.height in static state, so each test rebuilds its scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests
{
    static Vector3 At(GameObject obj) => obj.GetComponent<RectTransform>().anchoredPosition3D;

    static GameObject Item(int number) => GameObject.Find(Scenes.Content + "/Bag/Item" + number);

    static Scenes.Movement Started()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        // Start runs here, so fields the scripts set in it, such as the inventory's Frame, can be
        // read afterwards.
        Engine.Frame(Play.Frame);
        return scene;
    }

    [Fact]
    public void StartParksTheFrameAndOpenCloseShowAndHideItAndLockTheLook()
    {
        Scenes.Movement scene = Started();
        InventoryControlScript inventory = scene.Inventory;

        Assert.Same(GameObject.Find(Scenes.Wrapper + "/Frame"), inventory.Frame);
        Assert.Equal("(144.00, 640.00)", inventory.Frame.GetComponent<RectTransform>().sizeDelta.ToString());
        // Start leaves the frame at x 10000. Opening brings it to x 10 with y 740 unchanged, and
        // closing puts it back.
        Assert.Equal("(10000.00, 740.00, 0.00)", At(inventory.Frame).ToString());
        Assert.Equal("(132.00, 660.00)", inventory.Content.GetComponent<RectTransform>().sizeDelta.ToString());
        Assert.Equal(1f, inventory.InventorySizeWrapper.transform.localScale.x);

        inventory.OpenInventory();
        Assert.Equal("(10.00, 740.00, 0.00)", At(inventory.Frame).ToString());
        Assert.False(inventory.ButtonOpenInventory.activeSelf);
        Assert.True(inventory.ButtonCloseInventory.activeSelf);
        // The same Drag call leaves the look's y angle at 0 while the inventory is open. Once it
        // is closed, the call turns the angle past 1 degree.
        Play.Drag(-10f, 0f, 5);
        Assert.Equal(0f, scene.Look.transform.eulerAngles.y);

        inventory.CloseInventory();
        Assert.Equal("(10000.00, 740.00, 0.00)", At(inventory.Frame).ToString());
        Assert.True(inventory.ButtonOpenInventory.activeSelf);
        Assert.False(inventory.ButtonCloseInventory.activeSelf);
        Play.Drag(-10f, 0f, 5);
        Assert.True(scene.Look.transform.eulerAngles.y > 1f);
    }

    [Fact]
    public void StartScalesTheInventoryOnAScreenUnder750High()
    {
        Scenes.Movement scene = Scenes.MovementScene();
        Screen.height = 600;
        try
        {
            Engine.Frame(Play.Frame);
        }
        finally
        {
            // Restored even on failure, because Screen is shared by every later test.
            Screen.height = 750;
        }
        // 600 / 750 = 0.8, checked to three decimals.
        Assert.Equal(0.8f, scene.Inventory.InventorySizeWrapper.transform.localScale.x, 3);
    }

    [Fact]
    public void PagingMovesContentOnePageAndLeavesOnlyTheShownItemsTappable()
    {
        InventoryControlScript inventory = Started().Inventory;
        inventory.OpenInventory();
        bool[] Tappable() => Enumerable.Range(1, 5).Select(i => Item(i).GetComponent<BoxCollider2D>().enabled).ToArray();

        // Only four items are tappable on the first page; Item5's collider is off.
        Assert.Equal(new[] { true, true, true, true, false }, Tappable());
        Assert.False(inventory.UpperMoreArrow.activeSelf);
        Assert.True(inventory.DownMoreArrow.activeSelf);

        inventory.PageDown();
        // 528 is four rows of 132, the spacing the arrange test shows for items.
        Assert.Equal("(-72.00, 528.00, 0.00)", At(inventory.Content).ToString());
        Assert.Equal(new[] { false, false, false, false, true }, Tappable());
        Assert.True(inventory.UpperMoreArrow.activeSelf);
        Assert.False(inventory.DownMoreArrow.activeSelf);

        // 540 is not a page step. One page up would give 12, yet the content is expected at 0.
        inventory.Content.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 540f, 0f);
        inventory.PageUp();
        Assert.Equal("(-72.00, 0.00, 0.00)", At(inventory.Content).ToString());
        Assert.Equal(new[] { true, true, true, true, false }, Tappable());
    }

    [Fact]
    public void ArrangeReturnsDraggedItemsAndLaysItemsAndTrimmedBordersOut()
    {
        InventoryControlScript inventory = Started().Inventory;
        // Two items start in DragZone, and two extra borders make seven. Arranging must return the
        // items and trim the borders back to five.
        Item(1).transform.SetParent(inventory.DragZone.transform);
        Item(2).transform.SetParent(inventory.DragZone.transform);
        inventory.AddBorder();
        inventory.AddBorder();
        Transform first = inventory.Border.transform.GetChild(0);
        Assert.Equal("BorderLine", first.name);
        Assert.NotSame(inventory.BorderTemplate, first.gameObject);
        Assert.Equal("(0.00, -55.00, 0.00)", At(first.gameObject).ToString());

        inventory.ArrangeInventory();
        // In the stub, Destroy takes effect only at the end of Engine.Frame, so the counts are
        // read after one frame.
        Engine.Frame(Play.Frame);

        Assert.Equal(0, inventory.DragZone.transform.childCount);
        Assert.Equal(5, inventory.Bag.transform.childCount);
        Assert.Equal("(0.00, -528.00, 0.00)", At(inventory.Bag.transform.GetChild(4).gameObject).ToString());
        Assert.Equal(5, inventory.Border.transform.childCount);
        // -583 is -528 less 55, the gap between an item's row and its border line, as the first
        // border's -55 shows.
        Assert.Equal("(10.00, -583.00, 0.00)", At(inventory.Border.transform.GetChild(4).gameObject).ToString());
    }

    [Fact]
    public void DisplayShowsOneItemAndATapReleaseReturnsEveryShownItem()
    {
        Started();
        GameObject window = GameObject.Find("/UI/Inventory/ItemWindow");
        GameObject items = GameObject.Find("/UI/Inventory/Items");
        GameObject background = GameObject.Find("/UI/Inventory/desc_bg");
        GameObject first = Item(1), second = Item(2);
        // Set non-zero so the reset to zero shows. The background also starts hidden so that its
        // reappearance shows.
        first.transform.localPosition = new Vector3(5f, 5f, 0f);
        background.SetActive(false);

        first.SendMessage("Display");
        Assert.Same(window.transform, first.transform.parent);
        Assert.Equal(Vector3.zero.ToString(), first.transform.localPosition.ToString());
        Assert.True(background.activeSelf);
        // Showing a second item puts the first one back under Items.
        second.SendMessage("Display");
        Assert.Same(items.transform, first.transform.parent);
        Assert.Same(window.transform, second.transform.parent);

        // Both items are put in the window by hand. The release must therefore empty the window of
        // every item, not only the tapped one.
        first.transform.SetParent(window.transform);
        GameObject.Find("/UI/Inventory/ItemDescription").GetComponent<Text>().text = "A key";
        second.SendMessage("OnMouseUp");
        Assert.False(background.activeSelf);
        Assert.Equal("", GameObject.Find("/UI/Inventory/ItemDescription").GetComponent<Text>().text);
        Assert.Equal(0, window.transform.childCount);
        Assert.Equal(2, items.transform.childCount);
    }

    [Fact]
    public void ItemInfoSwitchesTheListedObjectsOffWhileItHoldsChildren()
    {
        // Builds a bare scene of its own, in which the listed objects and the item are all roots.
        Engine.NewScene();
        ItemInfoHideCol info = new GameObject("ItemInfo").AddComponent<ItemInfoHideCol>();
        info._colObjects = new[] { new GameObject("Points"), new GameObject("Inventory") };
        GameObject shown = new GameObject("Item");
        Engine.Frame(Play.Frame);
        Assert.True(info._colObjects.All(o => o.activeSelf));

        shown.transform.SetParent(info.transform);
        Engine.Frame(Play.Frame);
        Assert.True(info._colObjects.All(o => !o.activeSelf));

        // SetParent(null) makes the item a root again, leaving info with no children.
        shown.transform.SetParent(null);
        Engine.Frame(Play.Frame);
        Assert.True(info._colObjects.All(o => o.activeSelf));
    }

    [Fact]
    public void DisablingTheInventoryClearsTheLookLock()
    {
        Scenes.Movement scene = Started();
        scene.Inventory.OpenInventory();
        // The Panel sits under /UI/Inventory, so deactivating the inventory reaches it.
        InventoryDisableScript disable = Scenes.Make("/UI/Inventory/Panel").AddComponent<InventoryDisableScript>();
        disable._camTouchScripts = scene.Look;
        Assert.True(scene.Look._invenOpenObjClickLock);

        // SetActive(false) sends OnDisable to the inventory and to each active object below it,
        // Panel included.
        GameObject.Find("/UI/Inventory").SetActive(false);
        Assert.False(scene.Look._invenOpenObjClickLock);
    }
}
