/*
 * Builds Unity sprites, pivoted at their centre, from image files read through ByteBuffer or from
 * an existing texture.
 */
using UnityEngine;


public static class SpriteXT
{
	public static Sprite CreateSprite(string filePath, TextureFormat textureFormat = TextureFormat.ARGB32, bool mips = false, TextureWrapMode textureWrapMode = TextureWrapMode.Clamp)
	{
		byte[] bytes = ByteBuffer.GetBytes(filePath, true);
		if (bytes == null || bytes.Length < 1)
		{
			return null;
		}
		// A 1x1 placeholder texture; LoadImage resizes it to the decoded image's dimensions.
		Texture2D texture2D = new Texture2D(1, 1, textureFormat, mips);
		texture2D.wrapMode = textureWrapMode;
		texture2D.LoadImage(bytes);
		return SpriteXT.CreateSprite(texture2D);
	}

	public static Sprite CreateSprite(this Texture2D tex)
	{
		return tex != null ? Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), Vector2.one * 0.5f) : null;
	}
}
