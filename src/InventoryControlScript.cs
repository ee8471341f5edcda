/*
 * Drives a vertical, paged inventory panel. It looks up any UI object left unassigned by its scene
 * path, then sizes the frame and scroll content from the number of children under Bag. Opening and
 * closing move the frame between an on-screen and an off-screen position, swap the open and close
 * buttons, and set or clear the camera's click lock. Opening first calls ArrangeInventory, which
 * returns dragged items from DragZone to Bag, stacks items and border lines in a column, resizes
 * the content and refreshes the more-arrows. PageUp and PageDown shift the content by one page,
 * snap it to a page boundary and enable only the colliders of visible items.
 */
using UnityEngine;

public class InventoryControlScript : MonoBehaviour
{
    public GameObject Icons;

    public GameObject Border;
    public GameObject BorderTemplate;

    public GameObject Bag;

    public GameObject ScrollView;
    public GameObject Content;
    public GameObject InventorySizeWrapper;
    public GameObject Frame;

    /// <summary>
    /// Each item slot is 132 units tall, and pageHeight 528 is exactly four slots, so one page
    /// shows four items.
    /// </summary>
    const float itemHeight = 132f;
    float frameHeight = 640f;
    float pageHeight = 528f;

    /// <summary>
    /// Closing keeps the same y and moves the frame to x 10000, off-screen; the frame object itself
    /// stays active.
    /// </summary>
    Vector3 frameOpenPos = new Vector3(10f, 740f, 0f);
    Vector3 frameClosePos = new Vector3(10000f, 740f, 0f);

    public GameObject ButtonOpenInventory;
    public GameObject ButtonCloseInventory;

    public GameObject UpperMoreArrow;
    public GameObject DownMoreArrow;

    public GameObject DragZone;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// Objects must be resolved before InitInventory touches Frame and Content. CloseInventory then
    /// sets the buttons and the camera lock, and DisplayPageButton sets the arrows from the
    /// starting content position.
    /// </summary>
    void Init()
    {
        InitGameObject();
        InitInventory();
        CloseInventory();
        DisplayPageButton();
    }

    /// <summary>
    /// A path lookup runs only for a field left empty in the inspector, and GameObject.Find only
    /// finds active objects, so these must be active at Start. InventorySizeWrapper and DragZone
    /// have no lookup and must be assigned directly.
    /// </summary>
    void InitGameObject()
    {
        if (Frame == null)
        {
            Frame = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame");
        }


        if (ScrollView == null)
        {
            ScrollView = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/ScrollView");
        }

        if (Bag == null)
        {
            Bag = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/ScrollView/Content/Bag");
        }

        if (Border == null)
        {
            Border = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/ScrollView/Content/Border");

        }
        Debug.Log("Border : " + Border.name);

        if (Content == null)
        {
            Content = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/ScrollView/Content");
        }
        if (Icons == null)
        {
            Icons = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Icons");
        }

        if (BorderTemplate == null)
        {
            BorderTemplate = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Template/BorderTemplate");
        }

        if (ButtonOpenInventory == null)
        {
            ButtonOpenInventory = GameObject.Find("/UI/Inventory/InventorySizeWrapper/ButtonOpenInventory");
        }

        if (ButtonCloseInventory == null)
        {
            ButtonCloseInventory = GameObject.Find("/UI/Inventory/InventorySizeWrapper/ButtonCloseInventory");
        }

        if (UpperMoreArrow == null)
        {
            UpperMoreArrow = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/UpperMoreArrow");
        }

        if (DownMoreArrow == null)
        {
            DownMoreArrow = GameObject.Find("/UI/Inventory/InventorySizeWrapper/Frame/DownMoreArrow");
        }
    }

    void InitInventory()
    {
        // The frame is one item wide plus a 12-unit margin (144 by 640) and starts at the closed
        // position.
        Vector2 frameSize = new Vector2(itemHeight + 12f, frameHeight);
        RectTransform frameRect = Frame.GetComponent<RectTransform>();
        frameRect.sizeDelta = frameSize;
        frameRect.anchoredPosition3D = frameClosePos;

        float items = ItemCount();

        // Content height follows the item count; for example, 5 items give 660 units.
        float contentSize = items * itemHeight;
        Vector2 scrollVector = new Vector2(itemHeight, contentSize);
        RectTransform rect = Content.GetComponent<RectTransform>();
        rect.sizeDelta = scrollVector;

        // On screens shorter than 750 pixels the whole wrapper scales down in proportion, so 600
        // pixels gives 0.8. Taller screens keep scale 1.
        float scale = (Screen.height >= 750) ? 1f : Screen.height / 750f;
        InventorySizeWrapper.transform.localScale = Vector3.one * scale;
    }

    public void OpenInventory()
    {
        Debug.Log("Ieventory Open");
        // Items are laid out before the frame moves on screen, so anything left in DragZone is
        // back in the list when the panel appears.
        ArrangeInventory();
        Frame.GetComponent<RectTransform>().anchoredPosition3D = frameOpenPos;
        ButtonOpenInventory.SetActive(false);
        ButtonCloseInventory.SetActive(true);
        SetMoveActive(false);
    }

    public void CloseInventory()
    {
        Frame.GetComponent<RectTransform>().anchoredPosition3D = frameClosePos;
        ButtonOpenInventory.SetActive(true);
        ButtonCloseInventory.SetActive(false);
        SetMoveActive(true);
    }

    /// <summary>
    /// The order matters. DragZone children must be back under Bag before ArrangeItems,
    /// ArrangeBorders and ResizeInventory count Bag's children.
    /// </summary>
    public void ArrangeInventory()
    {
        Debug.Log("ArrangeInventory");
        ClearDragZone();
        ArrangeItems();
        ArrangeBorders();
        ResizeInventory();
        DisplayPageButton();

    }

    void ArrangeItems()
    {
        // The page index comes from the content y position; y 528 gives page 1.
        int page = ContentPage();

        int index = 0;
        foreach (Transform child in Bag.transform)
        {
            Vector3 pos = new Vector3(0f, index * -itemHeight, 0f);
            child.gameObject.GetComponent<RectTransform>().anchoredPosition3D = pos;

            // Page p covers item positions from -528p down to just above -528(p+1). For page 1
            // that is items 4 to 7, and item 8 at -1056 is excluded. Only those colliders are
            // enabled, so items on hidden pages take no clicks.
            if (pos.y <= page * -pageHeight && pos.y > (page + 1) * -pageHeight)
            {
                child.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                child.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }

            index++;
        }
    }

    void ArrangeBorders()
    {
        int items = ItemCount();

        int index = 0;
        foreach (Transform child in Border.transform)
        {
            // Border lines sit 10 units right of and 55 units below each item's top edge.
            Vector3 pos = new Vector3(10f, index * -itemHeight - 55f, 0f);
            child.gameObject.GetComponent<RectTransform>().anchoredPosition3D = pos;

            // Lines beyond the item count are destroyed. Unity defers Destroy to the end of the
            // frame, so the loop still visits and counts them.
            if (index >= items)
                Destroy(child.gameObject);

            index++;
        }
    }

    void ResizeInventory()
    {
        int items = ItemCount();
        float contentSize = items * itemHeight;

        Vector2 scrollVector = new Vector2(itemHeight, contentSize);
        Content.GetComponent<RectTransform>().sizeDelta = scrollVector;
    }

    /// <summary>
    /// Creates one BorderLine from the template and makes it the first child of Border at the top
    /// slot. ArrangeBorders later repositions every line by its sibling order.
    /// </summary>
    public void AddBorder()
    {
        Debug.Log("AddBorder");
        GameObject new_object = Instantiate(BorderTemplate, Vector3.zero, Quaternion.identity);
        new_object.name = "BorderLine";
        new_object.transform.SetParent(Border.transform);
        new_object.transform.SetAsFirstSibling();
        new_object.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -55f, 0f);
        new_object.transform.localScale = Vector3.one;

        Debug.Log("AddBorder : " + new_object.name + " : " + new_object.GetComponent<RectTransform>().anchoredPosition3D);
    }

    /// <summary>
    /// Reparenting removes each child from DragZone, so taking child 0 until the count reaches zero
    /// empties it. Returned items become the last children of Bag.
    /// </summary>
    public void ClearDragZone()
    {
        Debug.Log("ClearDragZone");
        while (DragZone.transform.childCount > 0)
        {
            DragZone.transform.GetChild(0).SetParent(Bag.transform);
        }
    }

    /// <summary>
    /// Subtracts one page from the content y, then snaps it to the nearest multiple of 528. For
    /// example, y 540 becomes 12, which rounds to 0. The x position is reset to -72.
    /// </summary>
    public void PageUp()
    {
        RectTransform contentRect = Content.GetComponent<RectTransform>();
        Vector3 pos = contentRect.anchoredPosition3D - new Vector3(0, pageHeight, 0);
        pos = new Vector3(-72, Mathf.Round(pos.y / pageHeight) * pageHeight, 0);
        contentRect.anchoredPosition3D = pos;

        ArrangeItems();
        DisplayPageButton();
    }

    /// <summary>
    /// Adds one page; for example, y 0 becomes 528, which moves the content up so the next four
    /// items show.
    /// </summary>
    public void PageDown()
    {
        RectTransform contentRect = Content.GetComponent<RectTransform>();
        Vector3 pos = contentRect.anchoredPosition3D + new Vector3(0, pageHeight, 0);
        pos = new Vector3(-72, Mathf.Round(pos.y / pageHeight) * pageHeight, 0);
        contentRect.anchoredPosition3D = pos;

        ArrangeItems();
        DisplayPageButton();
    }

    /// <summary>
    /// The up arrow shows when the content top is above 0, and the down arrow when the content
    /// bottom is below -528. With 6 items at y 0 the bottom is -792, so only the down arrow shows.
    /// After PageDown (y 528) the bottom is -264 and the top is 528, so only the up arrow shows.
    /// </summary>
    void DisplayPageButton()
    {
        int items = ItemCount();

        Vector3 pos = Content.GetComponent<RectTransform>().anchoredPosition3D;

        float contentTop = pos.y;
        float contentBottom = pos.y - (items * itemHeight);

        float top = 0;
        float bottom = -pageHeight;

        if (contentTop > top)
        {
            UpperMoreArrow.SetActive(true);
        }
        else
        {
            UpperMoreArrow.SetActive(false);
        }

        if (contentBottom < bottom)
        {
            DownMoreArrow.SetActive(true);
        }
        else
        {
            DownMoreArrow.SetActive(false);
        }
    }

    int ItemCount()
    {
        return Bag.transform.childCount;
    }


    /// <summary>
    /// Passing false sets the lock, which makes MoveCameraScript skip rotation; a MoveCameraScript
    /// must exist in the scene.
    /// </summary>
    void SetMoveActive(bool isActive)
    {
        FindObjectOfType<MoveCameraScript>()._invenOpenObjClickLock = !isActive;
    }

    /// <summary>
    /// Rounding maps a content position that is slightly off a boundary to the nearest page.
    /// </summary>
    int ContentPage()
    {
        RectTransform contentRect = Content.GetComponent<RectTransform>();
        Vector3 pos = contentRect.anchoredPosition3D;
        return (int)Mathf.Round(pos.y / pageHeight);
    }

}
