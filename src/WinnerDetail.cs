/*
 * Shows a contest's winners screen. On Start, makeOnlineXml parses the saved leaderboard file into
 * GameDatas.instance.xmls, and loadWinner and setDetails then index into that list, so it must run
 * first. Next the background is chosen, one WinnerBuilder row is built per onlineWinner entry, and
 * the header shows the first record.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class WinnerDetail : MonoBehaviour {
    public Image inGameBG;
    public GameObject winnerImagePrefab;
    public GameObject winnerContentHolder;
    public Button btnNext;
    public Button btnPrev;
    public Text eventName;
    public Text playerName;
    public Text playerScore;
    public Image rank;
    public Image userIcon;
    public Image countryFlag;
    public static WinnerDetail instance;
    public int currentPage=1;
    public List<GameObject> toggleButton;


    private float nextpos;

    // Use this for initialization
    void Start ()
    {


        instance = this;
        eventName.text = GameDatas.instance.eventName;
        makeOnlineXml("LeaderBoardDetails.txt");
        putbg();
        loadWinner ();
		currentPage = 1;
        // Pages count from 1, so page 1 reads event element 0.
        setDetails(GameDatas.instance.xmls[currentPage - 1].ChildNodes);

        // toggleButton needs at least as many entries as onlineWinner has.
        for (int i = 0; i < GameDatas.instance.onlineWinner.Count; i++)
        {
            toggleButton[i].gameObject.SetActive(true);
        }
        counter = 1;
        Debug.Log("COUNTER:::::::::::::::::" + counter);
    }

    void putbg()
    {
        // Offline contests use a bundled background numbered contestId+1, so contestId 0 loads
        // backgrounds_1. Online contests decode a PNG from the onlineInGameBG path.
        if (!GameDatas.instance.onlineContest)
            inGameBG.sprite = ResourceLoader.Load("BGS/backgrounds_" + (GameDatas.instance.contestId + 1));
        else
            inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);
    }

    /// <summary>
    /// Returns null when the file is absent; otherwise LoadImage resizes the 2x2 texture to the
    /// image, and the sprite pivots on its centre.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {

        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            byte[] fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        if (tex)
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        return null;
    }
	public void loadWinner()
    {
		XmlNodeList xml = GameDatas.instance.xmls;
		foreach (Transform child in winnerContentHolder.transform) {
			Destroy (child.gameObject);
		}
        // i runs from 1 to Count and passes i-1, so each row shows record i-1 and sprite i.
        for (int i = 1; i <= GameDatas.instance.onlineWinner.Count; i++)
        {
            GameObject go = Instantiate(winnerImagePrefab, winnerContentHolder.transform);
            Debug.Log("go:::::::" + go);
            WinnerBuilder itemAdded = go.GetComponent<WinnerBuilder>();
            itemAdded.initWinnerDetails(GameDatas.instance.xmls[i - 1].ChildNodes, i - 1);
        }


        btnPrev.interactable = true;
        btnNext.interactable = true;
    }

    /// <summary>
    /// Node 1 must parse as an integer rank, or int.Parse throws; node 7 is a country code, and an
    /// empty code falls back to the generic flag.
    /// </summary>
    public void setDetails(XmlNodeList node)
    {
        playerName.text = node.Item(3).InnerText.Trim();
        playerScore.text = node.Item(6).InnerText.Trim();
        string cFlag = (node.Item(7).InnerText.Trim()).ToString();
        if (cFlag != string.Empty)
        {
            countryFlag.sprite = Resources.Load<Sprite>("LeaderBoard/C_" + cFlag);
        }
        else
        {
            countryFlag.sprite = Resources.Load<Sprite>("LeaderBoard/flag");
        }
        int rnk = int.Parse(node.Item(1).InnerText.Trim());
        
        // Rank 2, for example, loads LeaderBoard/rank_2; ranks above 3 hide the image.
        if (rnk <= 3)
        {
            rank.sprite = Resources.Load<Sprite>("LeaderBoard/rank_" + rnk);
            rank.gameObject.SetActive(true);
        }
        else
        {
            rank.gameObject.SetActive(false);
        }

    }
   
   
    public void initWinners()
    {
       
    }
    public void savePageNo()
    {
        print("save&&&&&&&&&&&&&&&&&&&&&");
    }
    public void goBack()
    {
        RALVENIXGameConstants.showVoteWinPanel = false;
		RALVENIXAdHelper.CheckForInterstitial(string.Empty);
        BackButtonScript.instance.backButtonPressed();
    }
    // Update is called once per frame
    void Update ()
    {
        
    }
    /// <summary>
    /// Lines are joined without separators before LoadXml, and every element named event is stored
    /// for later paging.
    /// </summary>
    void makeOnlineXml(string fileName)
    {
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        XmlNodeList events;
		int count = 0;
		string pageNo = null;
		TextReader textReader = new StreamReader(Application.persistentDataPath+"/"+fileName);
		string fileData;
		string file="";
		while ((fileData = textReader.ReadLine()) != null) 
		{
			file +=fileData;
		}
        Debug.Log(file);
		xml.LoadXml (file);
        events = xml.GetElementsByTagName("event");
        GameDatas.instance.xmls = events;

        textReader.Close();

        print("Total XML Size : " + events.Count);
    }

    /// <summary>
    /// Shared by all instances; Start sets it back to 1.
    /// </summary>
    public static int counter = 1;

}
