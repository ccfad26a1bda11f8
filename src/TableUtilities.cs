/*
 * Filters collections of Table rows into the lists that fill the item grids. In shop mode,
 * getTable keeps rows of the requested category that are not unlocked by coin and whose thumbnail
 * is bundled or already downloaded. Outside the shop, it keeps every row while the side canvas
 * shows Hair; otherwise it keeps only coin-unlocked rows and marks them unlocked. setPaths is
 * called on each kept row before it is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using MyGame;

public static class TableUtilities {
	
	public static List<Table> getTable<T>(IEnumerable<T> myT,SubCategory cat, bool isShop) {
		List<Table> arr = new List<Table>();
		string cat1 = cat.ToString();
		Debug.Log ("Loading Table ... : "+(myT==null));
		foreach(T temp in myT) {
			object tObject = (object)temp;
			// Every element must be a Table at runtime, or this cast throws.
			Table t = (Table)tObject;
			Debug.Log("Loading Table Init Done.. "+isShop+" : "+cat1+" : "+t.category);
			if(isShop) {
				Debug.Log("Loading Table in Shop");
				if(t.category.Equals(cat1) && ( !UserPrefs.isItemUnlockedByCoin(t.scoreMap.ToString()))) {
					Debug.Log("t.scoreMap::::::::::::::::::::::::::::::"+t.scoreMap.ToString());

					t.setPaths();
					arr.Add(t);

					// The asset id is the number after the last underscore in the thumbnail path;
					// for example, a path ending in "_12" gives 12. Ids above
					// InGameScript.availableItem need a downloaded file.
					string[] myArr = t.getThumbnailPath().Split (new char[]{'_'});
					int assetId = int.Parse (myArr[myArr.Length-1]);
					string myPath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;
					bool exists = Directory.Exists(myPath);
					if (!exists) {
						AssetDownloadHelper.assetsDownloaded = false;
					} else {
						AssetDownloadHelper.assetsDownloaded = true;
					}
					string finalPath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/" + t.getThumbnailPath()+".png.bytes";
					
					// A row added above is removed again when its id is not bundled and its
					// downloaded ".png.bytes" file is absent.
					if(!File.Exists (finalPath) && assetId > InGameScript.availableItem) {
						arr.Remove(t);
					}
				}
			} else {
				Debug.Log("Loading Table 1");
				if(GameDatas.instance.sideCanvasSelected.getMe().ToString() == "Hair") {
					t.setPaths();
					arr.Add(t);
				} else {
					if(UserPrefs.isItemUnlockedByCoin(t.scoreMap.ToString())) {
						if(t.lockState=="locked") {
							t.lockState="unlocked";
						}
						t.setPaths();
						arr.Add(t);
					}

				}

			}

		}
		Debug.Log("Loading Table Done : "+arr.Count);
		return arr;
	}

	/// <summary>
	/// Casts t to the subclass that matches its category. A category not listed here returns null,
	/// and a runtime type that does not match its category throws InvalidCastException.
	/// </summary>
	public static object getOriginalTable(Table t) {
		switch(t.getCategory()) {
			case Category.Accessory : return ((AccTable)t);
			case Category.Bag: return ((BagTable)t);
			case Category.Beach: return ((BeachTable)t);
			case Category.Dress: return ((DressTable)t);
			case Category.Hair: return ((HairTable)t);
			case Category.Jewellery: return ((JewelleryTable)t);
			case Category.Pant: return ((PantTable)t);
			case Category.Shoes: return ((ShoeTable)t);
			case Category.Top: return ((TopTable)t);
			case Category.Prop: return ((PropTable)t);
			case Category.Eyes: return ((EyesTable)t);
			case Category.Lips: return ((LipsTable)t);
		}
		return null;
	}
}
