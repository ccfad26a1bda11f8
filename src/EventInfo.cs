/*
 * Keeps one played event's progress and outfit choices in key-value preferences, with every key
 * built from the event's category and id. The constructor loads the stored cracked flag, best
 * score and twelve outfit-slot indices into fields. Setters write through to storage and then
 * update the fields, and the getters answer from the fields. getPath turns a slot's stored index
 * into a relative image path, or null when nothing is chosen.
 */
using UnityEngine;
using Prime31;

/// <summary>
/// Records attribute for every event played by player
/// </summary>
public class EventInfo
{

    /// <summary>
    /// Together with type, this id forms the key prefix, so two events share stored data only if
    /// both their category and id match.
    /// </summary>
    public int eventID = 0;
    public int multiplayerOfflineID = -1;
    public MyGame.EventCategory type = MyGame.EventCategory.NONE;
    public MyGame.Category currentCat = MyGame.Category.NONE;
    public bool isCracked = false;
    /// <summary>
    /// The best score reached, loaded from storage at construction; setMyScore compares against
    /// this cached value.
    /// </summary>
    public float score = 0;

    /// <summary>
    /// Each slot holds the chosen item index for its category, with -1 meaning nothing is chosen;
    /// the values come from storage in initOthers and setBackToDefault.
    /// </summary>
    private int Dress = 0;
    private int Top = 0;
    private int Pant = 0;
    private int Shoes = 0;
    private int Bag = 0;
    private int Hair = 0;
    private int Accessory = 0;
    private int Beach = 0;
    private int Jewellery = 0;
    private int Prop = 0;
    private int Eyes = 0;
    private int Lips = 0;


    //Constructor accepting category
    public EventInfo(MyGame.EventCategory cat, int id)
    {
        // Both fields must be set before initOthers runs, because every storage key it reads is
        // built from type and eventID.
        eventID = id;
        type = cat;
        initOthers();
    }

    public void levelComplete(float score)
    {
        // Marks the event cracked even if the new score is not a best; setMyScore then keeps only
        // a higher score.
        setCracked(true);
        setMyScore(score);
    }

    public int Model_No
    {
        get
        {
            // Not cached in a field: each get and set goes straight to storage under
            // "Model_No-{type}-{eventID}", and 0 is returned when nothing has been stored.
            return P31Prefs.getInt("Model_No" + "-" + type + "-" + eventID, 0);
        }
        set
        {
            P31Prefs.setInt("Model_No" + "-" + type + "-" + eventID , value);
        }      
    }

    //call this method as soon as the user cracks event
    public void setCracked(bool b)
    {
        // The flag is stored as 1 or 0 under "isCracked-{type}-{eventID}", which isItCracked reads
        // back when an instance is built.
        isCracked = b;
        if (b == true)
            P31Prefs.setInt("isCracked" + "-" + type + "-" + eventID, 1);
        else
            P31Prefs.setInt("isCracked" + "-" + type + "-" + eventID, 0); 
    }

    //check if this event is already cracked or not
    bool isItCracked()
    {
        // A missing key reads as 0, so an event never cracked before loads as not cracked.
        if (P31Prefs.getInt("isCracked" + "-" + type + "-" + eventID, 0) == 0)
            return false;
        else
            return true;
    }

    //Set Score
    public void setMyScore(float sc)
    {
        // Only an improvement is stored. For example, with a cached score of 80, passing 75
        // changes nothing, while passing 90 writes 90 and updates the field. A new event starts at
        // 0, so any positive score is saved.
        if (score < sc)
        {
            P31Prefs.setFloat("Score" + "-" + type + "-" + eventID, sc);
            this.score = sc;
        }
    }

    //Get Score
    float getMyScore()
    {
        // Returns 0 when no score has been stored for this event.
        return P31Prefs.getFloat("Score" + "-" + type + "-" + eventID, 0.0f);
    }

    //Other attributes
    void initOthers()
    {
        // Loads the persisted state for this event; an outfit slot with no stored key reads as -1,
        // meaning unselected.
        isCracked = isItCracked();
        score = getMyScore();
        Dress = P31Prefs.getInt("Event-" + type + "-" + eventID + "-dress", -1);
        Top = P31Prefs.getInt("Event-" + type + "-" + eventID + "-top", -1);
        Pant = P31Prefs.getInt("Event-" + type + "-" + eventID + "-pant", -1);
        Shoes = P31Prefs.getInt("Event-" + type + "-" + eventID + "-shoes", -1);
        Bag  = P31Prefs.getInt("Event-" + type + "-" + eventID + "-bag", -1);
        Hair = P31Prefs.getInt("Event-" + type + "-" + eventID + "-hair", -1);
        Accessory = P31Prefs.getInt("Event-" + type + "-" + eventID + "-accessory", -1);
        Beach = P31Prefs.getInt("Event-" + type + "-" + eventID + "-beach", -1);
        Jewellery = P31Prefs.getInt("Event-" + type + "-" + eventID + "-jewellery", -1);
        Prop = P31Prefs.getInt("Event-" + type + "-" + eventID + "-prop", -1);
        Eyes = P31Prefs.getInt("Event-" + type + "-" + eventID + "-eyes", -1);
        Lips = P31Prefs.getInt("Event-" + type + "-" + eventID + "-lips", -1);
    }

    //Initialise, -1 for default value
    public void setBackToDefault()
    {
        // Clears only the outfit slots; the cracked flag, score and Model_No are left as they are.
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-dress", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-top", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-pant", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-shoes", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-bag", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-hair", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-accessory", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-beach", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-jewellery", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-prop", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-eyes", -1);
        P31Prefs.setInt("Event-" + type + "-" + eventID + "-lips", -1);

        // Reads the slots back from storage rather than assigning -1 directly, so the fields match
        // whatever storage now holds.
        Dress = P31Prefs.getInt("Event-" + type + "-" + eventID + "-dress", -1);
        Top = P31Prefs.getInt("Event-" + type + "-" + eventID + "-top", -1);
        Pant = P31Prefs.getInt("Event-" + type + "-" + eventID + "-pant", -1);
        Shoes = P31Prefs.getInt("Event-" + type + "-" + eventID + "-shoes", -1);
        Bag = P31Prefs.getInt("Event-" + type + "-" + eventID + "-bag", -1);
        Hair = P31Prefs.getInt("Event-" + type + "-" + eventID + "-hair", -1);
        Accessory = P31Prefs.getInt("Event-" + type + "-" + eventID + "-accessory", -1);
        Beach = P31Prefs.getInt("Event-" + type + "-" + eventID + "-beach", -1);
        Jewellery = P31Prefs.getInt("Event-" + type + "-" + eventID + "-jewellery", -1);
        Prop = P31Prefs.getInt("Event-" + type + "-" + eventID + "-prop", -1);
        Eyes = P31Prefs.getInt("Event-" + type + "-" + eventID + "-eyes", -1);
        Lips = P31Prefs.getInt("Event-" + type + "-" + eventID + "-lips", -1);
    }

    //Set new values
    public void setValues(Table t)
    {
        // Unpacks the table's category and item index and passes them to the overload below, which
        // does the storing.
        MyGame.Category cat = t.getCategory();
        int n = t.getIndex();

        setValues(cat, n);
    }

    //Set new values
    public void setValues(MyGame.Category cat, int ind)
    {
        Debug.Log("cat:::::::::::::::::::::::::::"+cat);
        // An index of -1 is never kept for Hair: it becomes 1, so after a call through here the
        // hair slot always holds a real item.
        if (cat == MyGame.Category.Hair && ind == -1)
        {
            ind = 1;
        }
         Debug.Log("InGameScript.instance.isItemLocked::::::::::"+cat);
        // When the item is locked, only the in-memory slot changes; nothing is written, so the
        // choice lasts only for this instance and is lost when the event is next loaded.
        if (InGameScript.instance.isItemLocked)
        {
            // A category outside these twelve, such as NONE, matches no branch, and the call does
            // nothing.
            if (cat == MyGame.Category.Dress)
            {
                Dress = ind;
            }
            else if (cat == MyGame.Category.Top)
                Top = ind;
            else if (cat == MyGame.Category.Pant)
                Pant = ind;
            else if (cat == MyGame.Category.Bag)
                Bag = ind;
            else if (cat == MyGame.Category.Hair)
                Hair = ind;
            else if (cat == MyGame.Category.Shoes)
                Shoes = ind;
            else if (cat == MyGame.Category.Accessory)
                Accessory = ind;
            else if (cat == MyGame.Category.Beach)
                Beach = ind;
            else if (cat == MyGame.Category.Jewellery)
                Jewellery = ind;
            else if (cat == MyGame.Category.Prop)
                Prop = ind;
            else if (cat == MyGame.Category.Eyes)
                Eyes = ind;
            else if (cat == MyGame.Category.Lips)
                Lips = ind;
        }
        else{
            // Unlocked choices are written through Unity's PlayerPrefs and read back into the
            // field, while initOthers and setBackToDefault read and write through P31Prefs.
            if (cat == MyGame.Category.Dress)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-dress", ind);
                Dress = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-dress", -1);
            }
            else if (cat == MyGame.Category.Top)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-top", ind);
                Top = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-top", -1);
            }
            else if (cat == MyGame.Category.Pant)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-pant", ind);
                Pant = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-pant", -1);
            }
            else if (cat == MyGame.Category.Bag)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-bag", ind);
                Bag = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-bag", -1);
            }
            else if (cat == MyGame.Category.Hair)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-hair", ind);
                Hair = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-hair", -1);
            }
            else if (cat == MyGame.Category.Shoes)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-shoes", ind);
                Shoes = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-shoes", -1);
            }
            else if (cat == MyGame.Category.Accessory)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-accessory", ind);
                Accessory = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-accessory", -1);
            }
            else if (cat == MyGame.Category.Beach)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-beach", ind);
                Beach = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-beach", -1);
            }
            else if (cat == MyGame.Category.Jewellery)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-jewellery", ind);
                Jewellery = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-jewellery", -1);
            }
            else if (cat == MyGame.Category.Prop)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-prop", ind);
                Prop = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-prop", -1);
            }
            else if (cat == MyGame.Category.Eyes)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-eyes", ind);
                Eyes = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-eyes", -1);
            }
            else if (cat == MyGame.Category.Lips)
            {
                PlayerPrefs.SetInt("Event-" + type + "-" + eventID + "-lips", ind);
                Lips = PlayerPrefs.GetInt("Event-" + type + "-" + eventID + "-lips", -1);
            }
        }
    }

    //Get dress index from selection
    public int getDressIndex(MyGame.Category cat)
    {
        // Returns the cached index, not a fresh read from storage, so a locked choice made through
        // setValues shows up here.
        if (cat == MyGame.Category.Dress)
            return Dress;
        else if (cat == MyGame.Category.Top)
            return Top;
        else if (cat == MyGame.Category.Pant)
            return Pant;
        else if (cat == MyGame.Category.Bag)
            return Bag;
        else if (cat == MyGame.Category.Hair)
            return Hair;
        else if (cat == MyGame.Category.Shoes)
            return Shoes;
        else if (cat == MyGame.Category.Accessory)
            return Accessory;
        else if (cat == MyGame.Category.Beach)
            return Beach;
        else if (cat == MyGame.Category.Jewellery)
            return Jewellery;
        else if (cat == MyGame.Category.Prop)
            return Prop;
        else if (cat == MyGame.Category.Eyes)
            return Eyes;
        else if (cat == MyGame.Category.Lips)
            return Lips;

        // Reached for a category outside the twelve slots; callers get the same -1 that an
        // unselected slot returns.
        return -1;
    }

    //Get path where this dress is saved
    public string getPath(MyGame.Category cat)
    {
        // Each category maps to its image folder name. The names don't always match the category:
        // Pant uses "bottom", Beach uses "swim", and Hair is the only capitalised one.
        if (cat == MyGame.Category.Dress)
        {
            string t = "dress";
            return giveImageDir(t, Dress);
        }
        else if (cat == MyGame.Category.Top)
        {
            string t = "top";
            return giveImageDir(t, Top);
        }
        else if (cat == MyGame.Category.Pant)
        {
            string t = "bottom";
            return giveImageDir(t, Pant);
        }
        else if (cat == MyGame.Category.Bag)
        {
            string t = "bag";
            return giveImageDir(t, Bag);
        }
        else if (cat == MyGame.Category.Hair)
        {
            string t = "Hair";
            return giveImageDir(t, Hair);
        }
        else if (cat == MyGame.Category.Shoes)
        {
            string t = "shoes";
            return giveImageDir(t, Shoes);
        }
        else if (cat == MyGame.Category.Accessory)
        {
            string t = "accessory";
            return giveImageDir(t, Accessory);
        }
        else if (cat == MyGame.Category.Beach)
        {
            string t = "swim";
            return giveImageDir(t, Beach);
        }
        else if (cat == MyGame.Category.Jewellery)
        {
            string t = "jewellery";
            return giveImageDir(t, Jewellery);
        }
        else if (cat == MyGame.Category.Prop)
        {
            string t = "prop";
            return giveImageDir(t, Prop);
        }
        else if (cat == MyGame.Category.Eyes)
        {
            string t = "eyes";
            return giveImageDir(t, Eyes);
        }
        else if (cat == MyGame.Category.Lips)
        {
            string t = "lips";
            return giveImageDir(t, Lips);
        }
       
        // Returned for a category outside the twelve slots, the same null as for an unselected
        // slot.
        return null;
    }

    //Get image directory desired
    string giveImageDir(string type, int n)
    {
        // The parameter type is a folder-name string that hides the event-category field of the
        // same name within this method.
        string temp = "Images/";
        temp = string.Empty;
        temp += (type + "/");
        // The result is relative, folder then file stem: for type "bottom" and n 4 this gives
        // "bottom/bottom_4".
        temp += type + "_" + n;

        // An unselected slot (-1) gives null, so getPath returns null both for an empty slot and
        // for an unknown category.
        if (n == -1)
            return null;

        return temp;
    }

}
