/*
 * Builds and maintains a two-column grid of thumbnail buttons for one of seven outfit categories,
 * indexed 0 to 6 in the order eyes, lips, hair, dresses, shoes, necklaces, accessories. LoadMenu
 * destroys the current grid, fills listOfButtons from the chosen category, moves the selection
 * arrow and zooms the character animation in or out. When an item is picked, Reload shows again
 * the button hidden by the previous pick, hides the new pick in tempButton, and then ReloadMenu
 * re-lays the remaining buttons, animating each one through LerpOffsets. The static instance
 * counter lets an older moveArrow coroutine stop once a newer LoadMenu runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopulateMenu : MonoBehaviour
{
    /// <summary>
    /// Template for each grid cell; LoadMenu expects a RectTransform and RawImage on its root and a
    /// Button somewhere in its children, and the template's rect size sets the cell proportions.
    /// </summary>
    public GameObject itemPrefab;
    public SelectionScript ss;
    /// <summary>
    /// Grid cells in layout order; a cell's index in this list decides its row and column in
    /// ReloadMenu.
    /// </summary>
    public List<GameObject> listOfButtons;
    /// <summary>
    /// Static, so it keeps its value when Remove reloads the scene; Start sets it back to false for
    /// that reason.
    /// </summary>
    public static bool zoomedIn = false;
    /// <summary>
    /// Category last passed to LoadMenu, readable from any class.
    /// </summary>
    public static int loadedMenu = 3;
    private RectTransform rowRectTransform;
    private RectTransform containerRectTransform;
    public RectTransform maskTransform;
    /// <summary>
    /// Number of cells in the current category, refreshed by LoadMenu and ReloadMenu before the row
    /// count is computed.
    /// </summary>
    private int itemCount = 10;
    private int columnCount = 2;
    /// <summary>
    /// One slot per category for the button hidden by the latest pick, kept so Reload can insert it
    /// back into the grid.
    /// </summary>
    private GameObject[] tempButton = new GameObject[7];
    public Animator girlAnim;
    public LevelUI lui;
    /// <summary>
    /// Indexed by category; the chosen category's animator plays FadeIn and the previous one plays
    /// FadeOut.
    /// </summary>
    public Animator[] fillButtons;
    /// <summary>
    /// Category tabs indexed by category; only their local y is used, as the arrow's target height.
    /// </summary>
    public GameObject[] buttons;
    public Transform arrow;
    /// <summary>
    /// Bumped on every LoadMenu; a moveArrow coroutine keeps running only while its inst argument
    /// still equals this value.
    /// </summary>
    public static int instance = 0;
    /// <summary>
    /// -1 means no category has been loaded yet, which makes the first LoadMenu snap the arrow
    /// instead of animating it.
    /// </summary>
    private int lastMenu = -1;
    /// <summary>
    /// Scroll position saved by ReloadMenu before it resizes the container, and restored when it
    /// finishes.
    /// </summary>
    private float tempPosition;

    void Start()
    {
        zoomedIn = false;
        //one row or a grid with 2 columns
        listOfButtons = new List<GameObject>();
        rowRectTransform = itemPrefab.GetComponent<RectTransform>();
        containerRectTransform = gameObject.GetComponent<RectTransform>();
        // Opens category 3 (dresses) first; zoomedIn is false and dresses use the zoomed-out view,
        // so no zoom animation plays.
        LoadMenu(3);
    }

    /// <summary>
    /// Eases the arrow's local y toward to.y, keeping its current x and z, by closing a quarter of
    /// the remaining gap every 0.05 s. A gap of 100 units shrinks to 75, then 56.25, and so on,
    /// taking 17 steps to fall under 1, after which the arrow snaps to the target.
    /// </summary>
    public IEnumerator moveArrow(Vector3 from, Vector3 to, int inst)
    {
        from = new Vector3(arrow.localPosition.x, from.y, arrow.localPosition.z);
        to = new Vector3(arrow.localPosition.x, to.y, arrow.localPosition.z);
        // The inst check means an older coroutine stops on its next step once a later LoadMenu has
        // bumped instance.
        while (Mathf.Abs(arrow.localPosition.y - to.y) > 1 && inst == instance)
        {
            arrow.localPosition = new Vector3(arrow.localPosition.x, arrow.localPosition.y - ((arrow.localPosition.y - to.y) / 4), arrow.localPosition.z);
            yield return new WaitForSeconds(0.05f);
        }
        // A superseded coroutine also skips this final snap, so it cannot pull the arrow back to
        // an old tab.
        if (inst == instance) arrow.localPosition = to;
    }

    /// <summary>
    /// Rebuilds the grid for category n (0 to 6). It updates the tabs and arrow, clears the old
    /// cells, picks the shuffled item list and thumbnail folder, and sets the zoom. It then resizes
    /// the container to fit all rows and creates and places one cell per item.
    /// </summary>
    public void LoadMenu(int n)
    {
        loadedMenu = n;
        instance++;
        fillButtons[n].Play("FadeIn");
        if (lui.isWardrobeIn == false) lui.WardrobeIn();
        // Animates the arrow only when switching from a different, already loaded category; the
        // first load, or loading the same category again, places it directly.
        if (lastMenu >= 0 && lastMenu != n)
        {
            fillButtons[lastMenu].Play("FadeOut");
            StopCoroutine("moveArrow");
            StartCoroutine(moveArrow(buttons[lastMenu].transform.localPosition, buttons[n].transform.localPosition, instance));
        }
        else
        {
            arrow.gameObject.SetActive(true);
            arrow.localPosition = new Vector3(arrow.localPosition.x, buttons[n].transform.localPosition.y, arrow.localPosition.z);
        }
        lastMenu = n;
        Wardrobe ar = new Wardrobe();
        // Clears the previous grid before any new cell is added, so listOfButtons starts empty for
        // this category.
        DestroyButtons(n);
        RectTransform rt = itemPrefab.GetComponent<RectTransform>();
        RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();
        string thumbPath = string.Empty;
        // Picks the category's shuffled item collection and its thumbnail folder under
        // Resources/Thumb.
        switch (n)
        {
            case 0: ar = ss.levelEyes.Shuffle(); thumbPath = "Eyes/"; break;
            case 1: ar = ss.levelLips.Shuffle(); thumbPath = "Lips/"; break;
            case 2: ar = ss.levelHair.Shuffle(); thumbPath = "Hair/"; break;
            case 3: ar = ss.levelDresses.Shuffle(); thumbPath = "Dresses/"; break;
            case 4: ar = ss.levelShoes.Shuffle(); thumbPath = "Shoes/"; break;
            case 5: ar = ss.levelNecklaces.Shuffle(); thumbPath = "Necklaces/"; break;
            case 6: ar = ss.levelAccessories.Shuffle(); thumbPath = "Accessories/"; break;
        }
        itemCount = ar.Length();
        // Eyes, lips and necklaces (0, 1 and 5) use the zoomed-in view and every other category
        // uses the zoomed-out one. Each animation plays only when zoomedIn shows the view is in
        // the other state.
        if (n <= 1 || n == 5)
        {
            if (!zoomedIn)
            {
                girlAnim.enabled = true;
                girlAnim.Play("ZoomIn");
                zoomedIn = true;
            }
        }
        else if ((n > 1 && n != 5)&& zoomedIn)
        {
            girlAnim.enabled = true;
            girlAnim.Play("ZoomOut");
            zoomedIn = false;
        }
        // Worked example: a 200-wide container and an 80×100 prefab give width 100, ratio 1.25 and
        // cell height 125.
        float width = containerRectTransform.rect.width / columnCount;
        // this is the ratio that the width of the viewport has been scaled
        // by so that the width fits the viewport
        float ratio = width / rt.rect.width;
        float height = rt.rect.height * ratio;
        // Rounds up to whole rows: 7 items give 3 rows, plus 1 for the odd item, so 4 rows.
        int rowCount = itemCount / columnCount;
        if (itemCount % 2 == 1)
        {
            rowCount++;
        }
        // adjust the height of the viewport by
        // the height of the rows added
        float yLength = height * rowCount;
        containerRectTransform.offsetMin = new Vector2(containerRectTransform
        .offsetMin.x, -(yLength) / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform
        .offsetMax.x, yLength / 2);
        // j is the 1-based row number, bumped at the first cell of each row.
        int j = 0;
        for (int i = 0; i < itemCount; i++)
        {
            // this is used instead of a double "for" loop
            if (i % columnCount == 0)
            {
                j++;
            }
            // create a new item, name it, and set the parent
            GameObject newItem = Instantiate(itemPrefab) as GameObject;
            var myButton = newItem.GetComponentInChildren<Button>();
            myButton.name = i.ToString();
            // item is declared inside the loop body, so each listener lambda captures its own
            // value rather than the last one.
            string item = string.Empty;
            // The click value comes from LevelData's list at index i, while the thumbnail below is
            // loaded from the shuffled ar at the same index.
            switch (n)
            {
                case 0: item = LevelData.levelEyes.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadEyes(item)); break;
                case 1: item = LevelData.levelLips.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadLips(item)); break;
                case 2: item = LevelData.levelHair.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadHair(item)); break;
                case 3: item = LevelData.levelDresses.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadDress(item)); break;
                case 4: item = LevelData.levelShoes.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadShoes(item)); break;
                case 5: item = LevelData.levelNecklaces.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadNecklaces(item)); break;
                case 6: item = LevelData.levelAccessories.items[i].element.ToString(); myButton.onClick.AddListener(() => ss.LoadAccessory(item)); break;
            }
            // Thumbnails load from Resources at Thumb/, then the category folder, then the element
            // name.
            newItem.GetComponent<RawImage>().texture = Resources.Load<Texture>("Thumb/" + thumbPath + ar.items[i].element.ToString());
            // Passing false for worldPositionStays keeps the prefab's local layout values instead
            // of preserving its world position.
            newItem.transform.SetParent(gameObject.transform, false);
            listOfButtons.Add(newItem);
            // this is the main part of this function
            // all the ``math`` is done here
            RectTransform rectTransform = newItem.GetComponent<RectTransform>();
            // Cell i sits in column i % 2. With the numbers above, cell i = 3 (column 1, row j =
            // 2) gets left edge -100 + 100 = 0 and bottom edge rect.height / 2 - 250. That
            // rect.height is read after the container was resized.
            float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
            float y = containerRectTransform.rect.height / 2 - height * j;
            rectTransform.offsetMin = new Vector2(x, y);
            // The top-right offset lies one cell width and one cell height beyond the bottom-left
            // one.
            x = rectTransform.offsetMin.x + width;
            y = rectTransform.offsetMin.y + height;
            rectTransform.offsetMax = new Vector2(x, y);
            // SetNativeSize replaces the cell size with the texture's pixel size. The branch below
            // shrinks that into a 41.6×56 box while keeping the aspect ratio. An image wider than
            // 52:70 has its width pinned at 41.6 and its height set to 41.6 / aspect; otherwise
            // its height is pinned at 56 and its width set to 56 × aspect. A 100×200 texture,
            // aspect 0.5, ends as 28×56.
            newItem.GetComponent<RawImage>().SetNativeSize();
            Vector2 size = rectTransform.sizeDelta;
            float imageX = rectTransform.sizeDelta.x;
            float imageY = rectTransform.sizeDelta.y;
            float aspectRatio = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
            if (aspectRatio > (52f / 70f))
            {
                rectTransform.sizeDelta = new Vector2(41.6f, imageY - ((imageX - 41.6f) / aspectRatio));
            }
            else
            {
                rectTransform.sizeDelta = new Vector2(imageX - ((imageY - 56f) * aspectRatio), 56f);
            }
            // Sets ss.rect's vertical normalized position to 1 on every pass, so it is left at 1
            // once the grid is built.
            ss.rect.verticalNormalizedPosition = 1f;
        }
    }

    // Destroy all children
    public void DestroyButtons(int n)
    {
        for (int i = 0; i < listOfButtons.Count; i++)
        {
            Destroy(listOfButtons[i]);
        }
        listOfButtons.Clear();
        if (tempButton[n] != null) tempButton[n].SetActive(false);
    }

    // Remove the chosen element by button from the menu. It is hidden until we are in that particular item menu.
    public void Reload(int remove, int menu)
    {
        if (tempButton[menu] != null) tempButton[menu].SetActive(true);
        for (int i = 0; i < listOfButtons.Count; i++)
        {
            if (listOfButtons[i] != null)
                listOfButtons[i].SetActive(true);
        }
        switch (menu)
        {
            case 0:
                // A non-negative removedElementIndex marks a hidden earlier pick. Its button is
                // inserted back at that index, which is read here before ReaddRemoved is called on
                // the same collection.
                if (ss.levelEyes.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelEyes.removedElementIndex, tempButton[menu]);
                ss.levelEyes.ReaddRemoved(false);
                // GetItemPositionByID converts the incoming ID, and the assignment stores the
                // result back in remove before TempRemove receives it.
                ss.levelEyes.TempRemove(remove = LevelData.levelEyes.GetItemPositionByID(remove), false);
                break;
            case 1:
                if (ss.levelLips.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelLips.removedElementIndex, tempButton[menu]);
                ss.levelLips.ReaddRemoved(false);
                ss.levelLips.TempRemove(remove = LevelData.levelLips.GetItemPositionByID(remove), false);
                break;
            case 2:
                if (ss.levelHair.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelHair.removedElementIndex, tempButton[menu]);
                ss.levelHair.ReaddRemoved(false);
                ss.levelHair.TempRemove(remove = LevelData.levelHair.GetItemPositionByID(remove), false);
                break;
            case 3:
                if (ss.levelDresses.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelDresses.removedElementIndex, tempButton[menu]);
                // Categories 3 to 6 pass true to ReaddRemoved and TempRemove, while categories 0
                // to 2 pass false.
                ss.levelDresses.ReaddRemoved(true);
                ss.levelDresses.TempRemove(remove = LevelData.levelDresses.GetItemPositionByID(remove), true);
                break;
            case 4:
                if (ss.levelShoes.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelShoes.removedElementIndex, tempButton[menu]);
                ss.levelShoes.ReaddRemoved(true);
                ss.levelShoes.TempRemove(remove = LevelData.levelShoes.GetItemPositionByID(remove), true);
                break;
            case 5:
                if (ss.levelNecklaces.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelNecklaces.removedElementIndex, tempButton[menu]);
                ss.levelNecklaces.ReaddRemoved(true);
                ss.levelNecklaces.TempRemove(remove = LevelData.levelNecklaces.GetItemPositionByID(remove), true);
                break;
            case 6:
                if (ss.levelAccessories.removedElementIndex >= 0)
                    listOfButtons.Insert(ss.levelAccessories.removedElementIndex, tempButton[menu]);
                ss.levelAccessories.ReaddRemoved(true);
                ss.levelAccessories.TempRemove(remove = LevelData.levelAccessories.GetItemPositionByID(remove), true);
                break;
        }
        // remove now holds the pick's position in its category, which after the reinsert is also
        // its index in the list. The pick is kept in tempButton and hidden, not destroyed, so it
        // can be reinserted later.
        tempButton[menu] = listOfButtons[remove];
        if (tempButton[menu] != null) tempButton[menu].SetActive(false);
        listOfButtons.RemoveAt(remove);
        // Re-lays out the shortened list so the gap left by the hidden pick closes.
        ReloadMenu(menu);
    }

    // Used when Reloading. Calculates appropriate sizes for the elements.
    public void ReloadMenu(int n)
    {
        switch (n)
        {
            case 0: itemCount = ss.levelEyes.Length(); break;
            case 1: itemCount = ss.levelLips.Length(); break;
            case 2: itemCount = ss.levelHair.Length(); break;
            case 3: itemCount = ss.levelDresses.Length(); break;
            case 4: itemCount = ss.levelShoes.Length(); break;
            case 5: itemCount = ss.levelNecklaces.Length(); break;
            case 6: itemCount = ss.levelAccessories.Length(); break;
        }
        tempPosition = ss.rect.verticalNormalizedPosition;
        RectTransform rt = itemPrefab.GetComponent<RectTransform>();
        RectTransform containerRectTransform = gameObject.GetComponent<RectTransform>();
        float width = containerRectTransform.rect.width / columnCount;
        // this is the ratio that the width of the viewport has been scaled
        // by so that the width fits the viewport
        float ratio = width / rt.rect.width;
        float height = rt.rect.height * ratio;
        // Rounds up by testing itemCount % rowCount. For example, 7 items give rowCount 3, and the
        // remainder 7 % 3 = 1 adds a row for 4; 6 items give 3 rows with no remainder. The two > 0
        // guards keep the modulus from dividing by zero.
        int rowCount = itemCount / columnCount;
        if (itemCount > 0 && rowCount > 0 && itemCount % rowCount > 0)
        {
            rowCount = rowCount + 1;
        }
        // adjust the height of the viewport by
        // the height of the rows added
        float yLength = height * rowCount;
        containerRectTransform.offsetMin = new Vector2(containerRectTransform
        .offsetMin.x, -(yLength) / 2);
        containerRectTransform.offsetMax = new Vector2(containerRectTransform
        .offsetMax.x, yLength / 2);
        Vector2 newMin;
        Vector2 newMax;
        int j = 0;
        for (int i = 0; i < listOfButtons.Count; i++)
        {
            // Null entries are skipped, including destroyed objects, which Unity compares equal to
            // null.
            if (listOfButtons[i] != null && listOfButtons[i].GetComponent<RectTransform>() != null)
            {
                // this is used instead of a double "for" loop
                if (i % columnCount == 0)
                {
                    j++;
                }
                // this is the main part of this function
                // all the ``math`` is done here
                RectTransform rectTransform = listOfButtons[i].GetComponent<RectTransform>();
                float x = -containerRectTransform.rect.width / 2 + width * (i % columnCount);
                float y = containerRectTransform.rect.height / 2 - height * j;
                // Target corners are computed as in LoadMenu but kept in newMin and newMax, so the
                // cell can be animated there instead of jumped.
                newMin = new Vector2(x, y);
                x = newMin.x + width;
                y = newMin.y + height;
                newMax = new Vector2(x, y);
                // With a positive aspect this sets width 52 and height 52 / aspect; a 100×200
                // texture becomes 52×104.
                listOfButtons[i].GetComponent<RawImage>().SetNativeSize();
                Vector2 size = rectTransform.sizeDelta;
                float imageX = rectTransform.sizeDelta.x;
                float imageY = rectTransform.sizeDelta.y;
                float aspectRatio = rectTransform.sizeDelta.x / rectTransform.sizeDelta.y;
                if (aspectRatio > 0)
                {
                    rectTransform.sizeDelta = new Vector2(52, imageY - ((imageX - 52) / aspectRatio));
                }
                else
                {
                    rectTransform.sizeDelta = new Vector2(imageX - ((imageY - 70) * aspectRatio), 70);
                }
                // Only cells whose offsets differ from their target get a LerpOffsets coroutine;
                // cells already in place keep the size set just above.
                if (rectTransform.offsetMin != newMin || rectTransform.offsetMax != newMax)
                {
                    StartCoroutine(LerpOffsets(rectTransform, rectTransform.offsetMin, rectTransform.offsetMax, newMin, newMax));
                }
            }
        }
        ss.rect.verticalNormalizedPosition = tempPosition;
    }

    // Positions the elements around when we remove one, to prevent overlaps
    private IEnumerator LerpOffsets(RectTransform item, Vector2 fromMin, Vector2 fromMax, Vector2 toMin, Vector2 toMax, int step = 6)
    {
        Vector2 minStep;
        minStep.x = ((toMin.x - fromMin.x) / step);
        minStep.y = ((toMin.y - fromMin.y) / step);
        Vector2 maxStep;
        maxStep.x = ((toMax.x - fromMax.x) / step);
        maxStep.y = ((toMax.y - fromMax.y) / step);
        for (int i = 0; i < step; ++i)
        {
            item.offsetMin += minStep;
            item.offsetMax += maxStep;
            yield return new WaitForSeconds(0.03f);
        }
        item.offsetMin = toMin;
        item.offsetMax = toMax;
        // Moving the offsets resizes the rect, so the image is refitted into a 52×70 box with its
        // aspect kept. An image wider than 52:70 has its width pinned at 52; otherwise its height
        // is pinned at 70. A 100×200 texture ends as 35×70.
        item.gameObject.GetComponent<RawImage>().SetNativeSize();
        Vector2 size = item.sizeDelta;
        float imageX = item.sizeDelta.x;
        float imageY = item.sizeDelta.y;
        float aspectRatio = item.sizeDelta.x / item.sizeDelta.y;
        if (aspectRatio > (52f / 70f))
        {
            item.sizeDelta = new Vector2(52f, imageY - ((imageX - 52f) / aspectRatio));
        }
        else
        {
            item.sizeDelta = new Vector2(imageX - ((imageY - 70f) * aspectRatio), 70f);
        }
    }

    /// <summary>
    /// Reloads the currently loaded scene through Application.LoadLevel, which rebuilds every
    /// object in it. Static fields such as zoomedIn, loadedMenu and instance keep their values
    /// across the reload.
    /// </summary>
    public void Remove(int remove)
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
