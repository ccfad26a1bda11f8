/*
 * Builds Sprites from image bytes. Static helpers read a TextAsset from Resources, a file under
 * persistent data, or a plain file path, decode it into a Texture2D and wrap the whole texture in
 * a sprite pivoted at its centre. Most helpers name the sprite after the path's last segment, up
 * to its first dot, and return null on any exception. loadTextureByte fills a 150-slot texture
 * cache that LoadTexture later turns into sprites by index.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class ResourceLoader : MonoBehaviour
{
    private Sprite spt;

	public static ResourceLoader instance;
	public static string imageLocation=string.Empty;
    public static string imageName;
    public static Sprite IndividualImage;
    public static SpriteRenderer spriteRendererForDownloadedImg;
    public ResourceLoader()
    {
        this.spt = null;
        // Sets the static instance whenever one is constructed; the sprite slot starts empty.
        instance = this;
    }

    ~ResourceLoader()
    {
        spt = null;
    }

    public IEnumerator Loader(string path)
    {
        yield return null;
    }

    public Sprite GetSprite()
    {
        return spt;
    }

    public void ClearSprite()
    {
        spt = null;
    }


    /// <summary>
    /// Cache filled by loadTextureByte, where slot i holds the header image for level i+1.
    /// </summary>
    public static Texture2D[] bytesLoaded = new Texture2D[150];
    public static IEnumerator loadTextureByte()
    {
        for(int i=0;i<bytesLoaded.Length;i++)
        {
            // Level keys are 1-based strings. Slot 0 reads level "1"'s event_no, and event 7 gives
            // "EventHeaders/event_header_7" with ".png" appended as part of the resource name.
            int headerNo = (int)GameDatas.instance.singleplayer_levelOrder[(i+1).ToString()]["event_no"];
            string path = "EventHeaders/event_header_" + headerNo;
            TextAsset bytes = Resources.Load(path + ".png") as TextAsset;
            Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            // LoadImage replaces the 1x1 placeholder with the decoded image and its size.
            tex.LoadImage(bytes.bytes);
            bytesLoaded[i] = tex;
        }
        // The loop runs before the single yield, so the whole cache loads within one frame.
        yield return true;
    }

    public static Sprite LoadTexture(string path,int index)
    {
        try
        {
            // The whole cached texture is used, and path only supplies the name. An index outside
            // 0–149 or an empty slot throws, which returns null.
            Sprite temp = Sprite.Create(bytesLoaded[index], new Rect(0, 0, bytesLoaded[index].width, bytesLoaded[index].height), new Vector2(0.5f, 0.5f));
            string[] pathArray = path.Split('/');
            // The name is the last segment up to its first dot, so "Headers/event_header_3.png"
            // gives "event_header_3".
            string img = pathArray[pathArray.Length-1];
            string[] pNameArr = img.Split('.');
            string pName = pNameArr[0];
            temp.name = pName;
            return temp;

        }
        catch
        {
            return null;
        }
    }

    public static Sprite LoadJPG(string filePath)
    {
        try
        {
            // Unlike Load and LoadBG, filePath is passed as given, with no extension added.
            TextAsset bytes = Resources.Load(filePath) as TextAsset;
            Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            tex.LoadImage(bytes.bytes);

            Sprite temp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            string[] pathArray = filePath.Split('/');
            string img = pathArray[pathArray.Length - 1];
            string[] pNameArr = img.Split('.');
            string pName = pNameArr[0];
            temp.name = pName;
           return temp;

        }
        catch
        {
            return null;
        }
    }

    public static Sprite Load(string path)
    {
        try 
        {
            TextAsset bytes = Resources.Load(path + ".png") as TextAsset;
			Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			tex.LoadImage(bytes.bytes);

            Sprite temp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            string[] pathArray = path.Split ('/');
			string img = pathArray [pathArray.Length - 1];
			string[] pNameArr = img.Split ('.');
			string pName = pNameArr[0];
            temp.name = pName;
            return temp;

        }
        catch 
        {
            return null;
        }
    }


    public static Sprite LoadBG(string path)
    {
        try
        {
            TextAsset bytes = Resources.Load(path + ".jpg") as TextAsset;
            Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            tex.LoadImage(bytes.bytes);

            Sprite temp = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            string[] pathArray = path.Split('/');
            string img = pathArray[pathArray.Length - 1];
            string[] pNameArr = img.Split('.');
            string pName = pNameArr[0];
            temp.name = pName;
            return temp;

        }
        catch
        {
            return null;
        }
    }

    public static Sprite loadPersistantFile(string path,SpriteRenderer sr=null)
    {
		// Reads path plus ".png.bytes" under the downloaded folder in persistent data. Unlike the
		// other loaders it has no try/catch, so any exception reaches the caller.
		string img=Application.persistentDataPath + "/"+RALVENIXGameConstants.DownloadedFolderName+"/" + path + ".png.bytes";
		Sprite temp = SpriteXT.CreateSprite(img, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
		string[] pathArray = path.Split ('/');
		string img1 = pathArray [pathArray.Length - 1];
		string[] pNameArr = img1.Split ('.');
		string pName = pNameArr [0];
		temp.name = pName;
		return temp;
    }

    public void DownloadAssetBundle(SpriteRenderer sr = null)
    {
        // Starts the "loadIndividualImage" coroutine on InGameScript and keeps sr in a static
        // field.
        InGameScript.instance.StartCoroutine("loadIndividualImage");
        spriteRendererForDownloadedImg = sr;
    }

    public static Sprite loadProfile(string path)
    {
        try 
        {
            string img=path ;
			byte[] bytes;
			Texture2D tex=null;
			// A missing file leaves tex null, so null is returned. Sprites from this method are
			// not renamed.
			if(System.IO.File.Exists(img))
			{
				bytes=System.IO.File.ReadAllBytes(img);
				tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				tex.LoadImage(bytes);
			}

			if(tex != null)
			{
				return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			else
			{
				return null;			
			}
        }
        catch 
        {
            return null;
        }
    }
}
