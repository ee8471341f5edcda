/*
 * Moves an item in and out of a detail window. Releasing the mouse on the item hides the
 * description background, clears the description text, and moves every object in ItemWindow back
 * under Items at the anchored origin. Display empties the window the same way, shows the
 * background, then places this item in ItemWindow at its origin with unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item2DControlScript : MonoBehaviour
{
    GameObject ItemWindow;
    GameObject Items;
    GameObject ItemDescription;
    GameObject ItemDescBG;
    Vector3 itemDisplaySize = new Vector3(1f, 1f, 1f);

    void Start()
    {
        InitGameObject();
    }

    void InitGameObject()
    {
        if (Items == null)
        {
            Items = GameObject.Find("/UI/Inventory/Items");
        }

        if (ItemWindow == null)
        {
            ItemWindow = GameObject.Find("/UI/Inventory/ItemWindow");
        }

        if (ItemDescription == null)
        {
            ItemDescription = GameObject.Find("/UI/Inventory/ItemDescription");
        }

        if (ItemDescBG == null)
        {
            ItemDescBG = GameObject.Find("/UI/Inventory/desc_bg");
        }
    }

    void OnMouseUp()
    {
        ItemDescBG.SetActive(false);
        HideItemWindow();
    }

    void Display()
    {
        HideItemWindow();

        ItemDescBG.SetActive(true);

        // The window is emptied first, so this item is the only one shown.
        this.transform.SetParent(ItemWindow.transform);
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = itemDisplaySize;
    }

    void HideItemWindow()
    {
        Debug.Log("HideItemWindow");
        ItemDescription.GetComponent<Text>().text = string.Empty;
        // Each reparent removes the child from ItemWindow, so taking child 0 repeatedly empties
        // it.
        while (ItemWindow.transform.childCount > 0)
        {
            Transform child = ItemWindow.transform.GetChild(0);
            child.SetParent(Items.transform);
            child.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }
    }

}
