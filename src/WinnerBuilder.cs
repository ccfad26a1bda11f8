/*
 * Fills one winner row from an XML record's child nodes, taking the name and score from the record
 * and a creation sprite from the shared winner list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class WinnerBuilder : MonoBehaviour {
    public Text playerName;
    public Text playerScore;
    public Image rank;
    public Image userIcon;
    public Image countryFlag;
    public Image creation;

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Node 3 gives the name and node 6 the score; the sprite is onlineWinner[index+1], so record 0
    /// shows element 1.
    /// </summary>
    public void initWinnerDetails(XmlNodeList node, int index)
    {
        string str = node.Item(1).InnerText.Trim();
        print("str*************"+ str + "node:::" + node.Count + ":::playerName:::::::" + node.Item(3).InnerText.Trim() + ":::playerScore:::::::" + node.Item(6).InnerText.Trim());
        playerName.text = node.Item(3).InnerText.Trim();
        playerScore.text = node.Item(6).InnerText.Trim();
        int rnk = int.Parse(node.Item(1).InnerText.Trim());
        creation.sprite = GameDatas.instance.onlineWinner[index+1];
        creation.SetNativeSize();
    }

    // Update is called once per frame
    void Update () {
	}
}
