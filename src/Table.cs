/*
 * Represents one catalogue item stored through SQLite4Unity3d, keyed by its label, with unlock
 * state, score and display settings as columns. Calling setPaths derives the category, index and
 * both resource paths from the label. Until it is called, the getters return null paths, the
 * default category and index 0.
 */
using SQLite4Unity3d;
using UnityEngine;
using System;

public class Table{

	public Table()
	{


	}

	public Table(string lab)
	{
		this.label = lab;
	}

	/// <summary>
	/// Copies both the columns and the values setPaths derived, so the copy needs no further
	/// setPaths call.
	/// </summary>
	public Table(Table old)
	{
		label = old.label;
		lockState = old.lockState;
		score = old.score;
		colorOptions = old.colorOptions;
		frameNum = old.frameNum;
		itemType = old.itemType;
		category = old.category;
		scoreMap = old.scoreMap;
		thumbNailPath = old.thumbNailPath;
		imagePath = old.imagePath;
		cat = old.cat;
		index = old.index;
	}

	private string thumbNailPath;
	private string imagePath;
	private MyGame.Category cat;
	private int index;

	/// <summary>
	/// The label is also encoded data: a four-character prefix, one separator character, then a
	/// number, such as "DRES_12".
	/// </summary>
	[PrimaryKey]
	public string label { get; set; }
	public string lockState{ get; set; }
	public int score{ get; set; }
	public int colorOptions { get; set; }
	public int frameNum { get; set; }
	public string itemType { get; set; }
	public string category { get; set; }
	public string scoreMap { get; set; }

	public string getThumbnailPath()
	{
		return thumbNailPath;
	}

	public string getImagePath()
	{
		return imagePath;
	}

	public MyGame.Category getCategory()
	{
		return cat;
	}

	public int getIndex()
	{
		return index;
	}

	/// <summary>
	/// Skips the fifth character and parses the rest. For example, "TOPS_7" gives index 7, category
	/// Top, thumbnail "top_thumb/top_thumb_7" and image "top/top_7". Labels shorter than five
	/// characters make Substring throw, and a non-numeric tail makes int.Parse throw
	/// FormatException.
	/// </summary>
	public void setPaths()
	{
		string sub = this.label.Substring(0,4);
		string n = this.label.Substring(5);

		int _n = int.Parse(n);
		// Index is set before the prefix is checked, so an unrecognised prefix still updates index
		// but leaves the category and both paths unchanged.
		index = _n;

		if(sub.Equals("DRES"))
		{
			cat = MyGame.Category.Dress;
            string catString = "dress";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("TOPS"))
		{
			cat = MyGame.Category.Top;
            string catString = "top";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("PANT"))
		{
			// Here the file names follow "bottom", not the category name; Beach likewise uses
			// "swim".
			cat = MyGame.Category.Pant;
            string catString = "bottom";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("BAGS"))
		{
			cat = MyGame.Category.Bag;
            string catString = "bag";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("HAIR"))
		{
			cat = MyGame.Category.Hair;
            string catString = "hair";
            this.thumbNailPath = giveThumbnailDir(catString, _n);
			// Only the image uses capitalised "Hair". For n=3 this gives "Hair/Hair_3" but
			// thumbnail "hair_thumb/hair_thumb_3".
			this.imagePath = giveImageDir("Hair", _n);
		}
		else if(sub.Equals("SHOE"))
		{
			cat = MyGame.Category.Shoes;
            string catString = "shoes";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("ACCS"))
		{
			cat = MyGame.Category.Accessory;
            string catString = "accessory";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("BECH"))
		{
			cat = MyGame.Category.Beach;
            string catString = "swim";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("JWLS"))
		{
			cat = MyGame.Category.Jewellery;
            string catString = "jewellery";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("PROP"))
		{
			cat = MyGame.Category.Prop;
            string catString = "prop";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("EYES"))
		{
			cat = MyGame.Category.Eyes;
            string catString = "eyes";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}
		else if(sub.Equals("LIPS"))
		{
			cat = MyGame.Category.Lips;
			string catString = "lips";
			this.thumbNailPath = giveThumbnailDir(catString, _n);
			this.imagePath = giveImageDir(catString, _n);
		}

	}

	/// <summary>
	/// Builds "&lt;type&gt;_thumb/&lt;type&gt;_thumb_&lt;n&gt;" with no extension. The initial
	/// "Images/" is replaced by an empty string, so no folder prefix is added.
	/// </summary>
	private string giveThumbnailDir(string type, int n)
	{
		string path = "Images/";
        path = string.Empty;
        path = path + type + "_thumb/";
		string number = string.Empty;
        number = string.Empty + n;
		path = path + type + "_thumb_" + number;
		return path;
	}

	/// <summary>
	/// Builds "&lt;type&gt;/&lt;type&gt;_&lt;n&gt;", so ("bag", 4) gives "bag/bag_4".
	/// </summary>
	private string giveImageDir(string type, int n)
	{
		string path = "Images/";
        path = string.Empty;
		path = path + type + "/";
        string temp = path;
		path = temp + type + "_" + n;
		return path;
	}
}
