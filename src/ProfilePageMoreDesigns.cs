using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
#elif UNITY_ANDROID
#elif UNITY_IPHONE
using System.Runtime.InteropServices;
#endif
using UnityEngine.SceneManagement;
using MyGame;

public class ProfilePageMoreDesigns : MonoBehaviour {
    [Header("General")]
    public GameObject bestScorePanel; //best outfits panel
    [Header("General")]
    public GameObject enoughCoinPopup; //popup when coin is less
    [Header("General")]
    public GameObject purchasePopup; //purchase item popup
    [Header("General")]
    public GameObject itemContainer; //bestoutfit panel
    [Header("General")]
    public GameObject lockedItemPrefab;
    [Header("General")]
    public GameObject buyNowButton;
    public GameObject eventPatch;
    [Header("UI")]
    public GameObject leftArrow;             //previous arrow
    public GameObject rightArrow;            //next arrow
    public GameObject buytButtonExpanded;
    public Text coinBalanceText;
    public Text coinRequiredText;
    public Text notenoughCoinText;
    public Text eventName;
    [Header("Model")]
    public GameObject model;            // player model
    public SpriteRenderer model_face;   // model face
    public SpriteRenderer model_body;   // model body
    public SpriteRenderer dressSprite, topSprite, pantSprite, pantSkirtSprite, shoesSprite, longshoesSprite, bagSprite, hairSprite,
    accessorySprite, accessoryBodySprite, accessoryFaceSprite, beachSprite, jewellerySprite, inner_top, inner_bottom, default_shoe, default_hair,
    eyeSprite, lipSprite, propSprite;   // dress assets
    public string layerCategory;
    public SpriteRenderer inGameBG;
    int currentBest;            //current opponent
    private bool isButtonExpanded = true; 
    List<Table>[] bestOutFits;    // 5 lists of TopFive outfits
    public static ProfilePageMoreDesigns instance;

    void Start()    // Use this for initialization
	{
        instance = this;
        bestOutFits = new List<Table>[5];
        loadModel();            // load model
        loadHigherModels();     //load opponents
        Invoke("DisablePopup", 0.05f);
        eventName.text =  GameDatas.instance.eventName ;

    }

    public void DisablePopup()
    {
        enoughCoinPopup.SetActive(false);
    }


    public void onClickSeeMoreOutfits(int currentIndex)                     //which opponents assets are to be adjusted
    {
        bestScorePanel.SetActive(true);
        model.SetActive(true);
        inGameBG.gameObject.SetActive(true);
        currentBest = currentIndex;                         //current opponent set
        removeAssets();
        loadimages();
        putbg();
    }

    public void loadModel()
    {
        model_body.sprite = ResourceLoader.Load("All_Character/Model_1"); // load model1 as default model
    }



    void loadHigherModels()
    {
        XmlNodeList nodes = GameDatas.instance.xmls;                            //nodes stores all score table
        for (int i = 0; i < nodes.Count; i++)
        {
            string id = nodes [i].ChildNodes.Item(0).InnerText.Trim();          //get id in score tables
            if (GameDatas.instance.contestId == int.Parse(id))          //condition when contest ids match with score table id
            {
                XmlNodeList scoreList = nodes[i].ChildNodes.Item(10).ChildNodes;    //node 10 stores best outfits

                int k = 0;
                for(int j = 0 ; j < 5 ; j++)                                // loop will go five times . 
                {                                                           // as 10th node has five child nodes. . each child node correspondes to a list of topfive outifts


                    bestOutFits[j] = new List<Table>();
                    string [] list = scoreList.Item(k).InnerText.Split('|');    //split such list by pipe (|) // pipe indicates there are many such table

                    foreach(string table in list)
                    {
                        Table temp = new Table (table);         // gives new table by leaving pipes
                        temp.setPaths();                        //find its real path

                        bestOutFits[j].Add(temp);               // Add temp table to its list
                    }
                    k++;
                }
                break;
            }
        }
        onClickSeeMoreOutfits(0);           //load images by index 0
    } 



    void loadimages()
    {
        if (currentBest == 0) 
        {
            leftArrow.SetActive(false);
            rightArrow.SetActive(true);
        }
        else if (currentBest == 4) 
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(false);
        }
        else 
        {
            leftArrow.SetActive(true);
            rightArrow.SetActive(true);
        }
        foreach (var table in bestOutFits[currentBest]) 
        {
            loadImageFromTable (table);         //// load images according to their  table
        }
    }


    public void removeAssets()
    {
        // set all assets in model to be null
        accessorySprite.sprite =null;  accessoryBodySprite.sprite = null; accessoryFaceSprite.sprite=null;
        bagSprite.sprite=null;beachSprite.sprite=null;
        inner_top.enabled=true; inner_bottom.enabled=true;
        dressSprite.sprite=null;hairSprite.sprite = ResourceLoader.Load("Hair/Hair_1"); default_hair.enabled = true;
        jewellerySprite.sprite=null; pantSprite.sprite=null; pantSkirtSprite.sprite= null; shoesSprite.sprite=null;
        longshoesSprite.sprite = null; default_shoe.enabled = true; topSprite.sprite = null;
        propSprite.sprite = null; eyeSprite.sprite = null; lipSprite.sprite = null;
    }


    void putbg()
    {
        // set in game bg
        inGameBG.sprite = ResourceLoader.LoadJPG("BGS/backgrounds_" + (ProfilePage.instance.singlePlayerLevelToReplay+ 1) + ".jpg");
        if (!DeviceSize.isPhone()) 
            inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

    }

    public Sprite LoadPNG(string filePath) 
    {
         Texture2D tex = null;
         if (File.Exists(filePath)) 
         {
             var fileData = File.ReadAllBytes(filePath);
             tex = new Texture2D(2, 2);
             tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
         }
         if (tex != null) 
             return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
         else return null;
     }

    void loadImageFromTable (Table t)                                       // {This function will load all the custom assets}
    {
        switch (t.getCategory ()) 
        {
        case Category.Accessory:
        {
            string path = t.getImagePath ();
			if (path != null)										//an accessories can raise more than one categories. e.g an Accessory can be bodyaccessory and headaccessory too
			{
			    string fileName = path.Substring(path.LastIndexOf("/") + 1);         // this fileName includes .png extension, i need to split it
                 string[] d = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
                layerCategory = Item (int.Parse (d [1]), d [0].ToLower());

                if (layerCategory == "headaccessory")
                {
                    accessoryFaceSprite.enabled = true;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;
                    if (int.Parse(d[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryFaceSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                        accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryFaceSprite);
                }
                else if (layerCategory == "bodyaccessory")
                {
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = true;
                    if (int.Parse(d[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessoryBodySprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                        accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryBodySprite);
                }
                else
                {
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = true;
                    accessoryBodySprite.enabled = false;

                    if (int.Parse(d[1]) <= RALVENIXGameConstants.accessoryCount)
                    {
                        accessorySprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                        accessorySprite.sprite = ResourceLoader.loadPersistantFile(path, accessorySprite);
                }


                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryFaceSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessorySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    accessoryBodySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }
                    
			}
        }
        break;
        case Category.Bag:
        {
            string path = t.getImagePath ();

            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.bagCount) 
                {
                    bagSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    bagSprite.sprite = ResourceLoader.loadPersistantFile (path, bagSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    bagSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

            }
        }
        break;


        case Category.Beach:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.beachCount) 
                {
                    beachSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    beachSprite.sprite = ResourceLoader.loadPersistantFile (path, beachSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    beachSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

                if(beachSprite.sprite != null)
                {
                    inner_top.enabled=false;
                    inner_bottom.enabled=false;
                }   
            }
        }
        break;

        case Category.Dress:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                if (layerCategory == "stockings")
                {
                    dressSprite.sortingOrder = 1;
                }
                else
                {
                    dressSprite.sortingOrder = 7;
                }
                    

                if (int.Parse (d [1]) <= RALVENIXGameConstants.dressCount) 
                {
                    dressSprite.sprite= ResourceLoader.Load (path);
                }
                else
                    dressSprite.sprite = ResourceLoader.loadPersistantFile (path, dressSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    dressSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

                if (dressSprite.sprite != null)
                {
                    inner_top.enabled=false;
                    inner_bottom.enabled=false;
                }
                     
            }
        }
        break;

        case Category.Hair:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.hairCount) 
                {
                    hairSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    hairSprite.sprite = ResourceLoader.loadPersistantFile (path, hairSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    hairSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

                default_hair.enabled = false; 


            }
        }
        break;

        case Category.Eyes:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.eyesCount) 
                {
                    eyeSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    eyeSprite.sprite = ResourceLoader.loadPersistantFile (path, eyeSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    eyeSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    eyeSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

            }
        }
        break;

        case Category.Lips:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.lipsCount) 
                {
                    lipSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    lipSprite.sprite = ResourceLoader.loadPersistantFile (path, lipSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    lipSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    lipSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

            }
        }
        break;

        case Category.Jewellery:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);          // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.jewelleryCount) 
                {
                    jewellerySprite.sprite = ResourceLoader.Load (path);
                }
                else
                    jewellerySprite.sprite = ResourceLoader.loadPersistantFile (path, jewellerySprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

            }
        }       
        break;

        case Category.Pant:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());
                pantSprite.sortingOrder = 4;
                if (layerCategory == "bottom")
                {
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;

                    if (int.Parse (d [1]) <= RALVENIXGameConstants.pantCount) 
                        pantSprite.sprite = ResourceLoader.Load (path);
                    else
                        pantSprite.sprite = ResourceLoader.loadPersistantFile (path, pantSprite);
                }
                else if (layerCategory == "stockings")
                {
                    pantSprite.sortingOrder = 1;
                    
                    if (int.Parse (d [1]) <= RALVENIXGameConstants.pantCount) 
                        pantSkirtSprite.sprite = ResourceLoader.Load (path);
                    else
                        pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile (path, pantSkirtSprite);

                    pantSprite.enabled = false;
                    pantSkirtSprite.enabled = true;
                }
                else 
                {
                    if (int.Parse (d [1]) <= RALVENIXGameConstants.pantCount)
                        pantSkirtSprite.sprite = ResourceLoader.Load (path);
                    else
                        pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile (path, pantSkirtSprite);

                    pantSprite.enabled = false;
                    pantSkirtSprite.enabled = true;
                }

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    pantSkirtSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

                if (pantSprite.sprite != null && pantSprite.enabled)
                {
                    inner_bottom.enabled=false;
                }

                if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled) 
                {
                    inner_bottom.enabled=false;
                } 
            }
        }
        break;

        case Category.Shoes: 
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split (new string[]{ "_" }, StringSplitOptions.None);

                layerCategory = Item (int.Parse (d[1]), d [0].ToLower ());

                if (layerCategory == "longshoes")
                {
                    longshoesSprite.enabled = true; 
                    shoesSprite.enabled = false;
                    if (int.Parse (d [1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        longshoesSprite.sprite = ResourceLoader.Load (path);
                    }
                    else
                        longshoesSprite.sprite = ResourceLoader.loadPersistantFile (path, longshoesSprite);
                }
                else
                {
                    longshoesSprite.enabled = false;
                    shoesSprite.enabled = true;
                    if (int.Parse (d [1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        shoesSprite.sprite = ResourceLoader.Load (path);
                    }
                    else
                        shoesSprite.sprite = ResourceLoader.loadPersistantFile (path, shoesSprite);
                }

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    shoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

                    longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    longshoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }


                if (shoesSprite.sprite != null && shoesSprite.enabled)
                {
                    default_shoe.enabled = false ;   
                }
                    
                if (longshoesSprite.sprite != null && longshoesSprite.enabled) 
                {
                    default_shoe.enabled = false ;   
                } 
            }
        }
        break;

        case Category.Top:
        {
            string path = t.getImagePath ();
            if (path != null) 
            {
                string fileName = path.Substring (path.LastIndexOf ("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d =fileName.Split(new string[]{ "_" }, StringSplitOptions.None);

                if (int.Parse (d [1]) <= RALVENIXGameConstants.topCount) 
                {
                    topSprite.sprite = ResourceLoader.Load (path);
                }
                else
                    topSprite.sprite = ResourceLoader.loadPersistantFile (path, topSprite);

                layerCategory = Item (int.Parse (d [1]), d [0].ToLower ());

                //apply custom cordinates
                if(GameDatas.instance.dressCords[fileName] != null)
                {
                    topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                    topSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                }

                if (topSprite.sprite != null)
                {
                    inner_top.enabled=false;
                }
            }
        }
        break;

        case Category.Prop:
        {
            string path = t.getImagePath();
            if (path != null)
            {
                string fileName = path.Substring(path.LastIndexOf("/") + 1);         // this fileName includes .png extension, i need to split it
                string[] d = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
                if (!int.Parse(d[1]).Equals(0))
                {
                    if (int.Parse(d[1]) <= RALVENIXGameConstants.propCount)
                    {
                        propSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                        propSprite.sprite = ResourceLoader.loadPersistantFile(path, propSprite);

                    //apply custom cordinates
                    if (GameDatas.instance.dressCords[fileName] != null)
                    {
                        propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
                        propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
                    }
                }
            }
        }
        break;
        }
    }

	public void buyOpponentAssets()
    {
        
        GameDatas.instance.purchasableItems = new List<Table>[1];
		GameDatas.instance.purchasableItems [0] = bestOutFits [currentBest];                        // taking current assets
        RALVENIXGameConstants.BotLookAccessed = "profile_sd";
        GameMethods.loadAdditive("AssetPurchase", string.Empty);
    }
    int element;
    // get element from xml
    string type;
    public string Item(int n, string t = "") {
        element = n;
        type = t;
        if (element != -1) {
            if (GameDatas.LayerXML.GetValue(type + ">0>item" + element + ">0>category>0>_text").Length >= 1) {
                return GameDatas.LayerXML.GetValue(type + ">0>item" + element +">0>category>0>_text");
            } else {
                return string.Empty;
            }
        }
        return string.Empty;
    }

    public void onClickLeftArrow()              //left arrow function
    {
        if (currentBest > 0) 
        {
            currentBest--;              //currentbest set when left right buttons are pressed
            removeAssets();             //remove previous assets
            loadimages();               //load new assets
        }
    }

    public void onClickRightArrow()             // right arrow function
    {
        if (currentBest < 4) 
        {
            currentBest++;
            removeAssets();
            loadimages();
        }
    }

    public void Back() {
        SceneManager.UnloadSceneAsync("MoreDesigns");    // back button function
    }
    public void ToggleBuyButton()
    {
        isButtonExpanded = !isButtonExpanded;
        buytButtonExpanded.SetActive(isButtonExpanded);
    }

}
