/*
 * A side-panel category button that, when clicked, becomes the single selected option. It turns
 * off the option previously stored in GameDatas.instance.sideCanvasSelected, shows its own
 * selected image, and passes its category and index to the in-game script. initObject must run
 * before any click, because it supplies the category, the parent script and the index.
 */
using UnityEngine;
using MyGame;
using UnityEngine.UI;

public class CanvasOptions : MonoBehaviour
{
    private Button button;
    public Image selectedSprite, unSelectedSprite, selIcon, unSIcon;
    Category myCat;
    InGameScript parentScript;
    public int id;

    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(() =>
        {
            clickedButton();
        });
    }

    public Category getMe()
    {
        return myCat;
    }

    public void clickedButton()
    {
        // Any exception from these steps is caught and dropped. A failure part-way leaves the
        // assignments made before it in place, such as currentItemIndex and the stored selection.
        try
        {
            InGameScript.instance.currentItemIndex = id;
            if (GameDatas.instance.sideCanvasSelected != null)
            {
                GameDatas.instance.sideCanvasSelected.setSelected(false);
            }
            GameDatas.instance.sideCanvasSelected = this;
            setSelected(true);
            InGameScript.instance.CANVASOPTION = myCat.ToString();
            parentScript.performSideCanvasClick(myCat);
        }
        catch
        {
        }

    }

    /// <summary>
    /// Passing true shows selectedSprite and hides unSelectedSprite, and false does the reverse.
    /// The selIcon and unSIcon images set in initObject are not toggled here.
    /// </summary>
    public void setSelected(bool b)
    {
        if (b)
        {
            unSelectedSprite.gameObject.SetActive(false);
            selectedSprite.gameObject.SetActive(true);
        }
        else
        {
            unSelectedSprite.gameObject.SetActive(true);
            selectedSprite.gameObject.SetActive(false);
        }
    }
    public void initObject(Sprite selected, Sprite unSelected, Category myCat, InGameScript ing, int index)
    {
        selIcon.sprite = selected;
        unSIcon.sprite = unSelected;
        this.myCat = myCat;
        parentScript = ing;
        this.id = index;
    }
}
