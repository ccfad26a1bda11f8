/*
 * Unity test behaviour whose three OnGUI buttons drive ByteBuffer: set the size, allocate the
 * buffer, then turn every PNG in the sample folder into a sprite under a "Sprites" GameObject. Set
 * Buffer size only takes effect if it is pressed before Init Buffer.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class ByteBufferTest : MonoBehaviour
{
	public int bufferSize = 100;

	private void OnGUI()
	{
		if (GUI.Button(GUIControls.GetButtonRect(1), "Set Buffer size"))
		{
			ByteBuffer.SetSize(this.bufferSize);
		}
		if (GUI.Button(GUIControls.GetButtonRect(2), "Init Buffer"))
		{
			ByteBuffer.Initialize();
		}
		if (GUI.Button(GUIControls.GetButtonRect(3), "Create Sprites"))
		{
			this.CreateSprites();
		}
	}

	private void CreateSprites()
	{
		GameObject gameObject = GameObject.Find("Sprites");
		if (gameObject == null)
		{
			gameObject = new GameObject
			{
				name = "Sprites"
			};
		}
		// Drops .meta files and any path that does not contain ".png".
		List<string> list = Directory.GetFiles(Application.dataPath + "/AssetPacks/ByteBuffer/Samples").ToList<string>();
		list.RemoveAll((string x) => x.EndsWith(".meta"));
		list.RemoveAll((string x) => !x.Contains(".png"));
		foreach (string item in list)
		{
			// The object name is the file name after the last '/' with ".png" removed. Existing
			// objects with that name are reused, so pressing the button again replaces their
			// sprites instead of adding objects.
			string text = item.Substring(item.LastIndexOf("/") + 1).Replace(".png", string.Empty);
			Debug.Log(text);
			GameObject gameObject2 = GameObject.Find(text);
			if (gameObject2 == null)
			{
				gameObject2 = new GameObject
				{
					name = text
				};
				gameObject2.transform.parent = gameObject.transform;
			}
			SpriteRenderer spriteRenderer = gameObject2.GetComponent<SpriteRenderer>();
			if (spriteRenderer == null)
			{
				spriteRenderer = gameObject2.AddComponent<SpriteRenderer>();
			}
			spriteRenderer.sprite = SpriteXT.CreateSprite(item, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
			Debug.Log("Buffer usage is now " + ByteBuffer.UsedPercent.ToString("G4") + "%");
		}
	}
}
