using UnityEngine;

/// <summary>
/// Resizes a texture in place.
/// </summary>
public class TextureScale
{
	/// <summary>
	/// Each new pixel mixes the four source pixels around its place, weighted by distance.
	/// </summary>
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		Color[] src = tex.GetPixels();
		int w = tex.width;
		int h = tex.height;
		Color[] dst = new Color[newWidth * newHeight];
		float ratioX = newWidth > 1 ? (w - 1f) / (newWidth - 1) : 0f;
		float ratioY = newHeight > 1 ? (h - 1f) / (newHeight - 1) : 0f;
		for (int y = 0; y < newHeight; y++)
		{
			float fy = y * ratioY;
			int y0 = (int)fy;
			int y1 = Mathf.Min(y0 + 1, h - 1);
			float ty = fy - y0;
			for (int x = 0; x < newWidth; x++)
			{
				float fx = x * ratioX;
				int x0 = (int)fx;
				int x1 = Mathf.Min(x0 + 1, w - 1);
				float tx = fx - x0;
				Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], tx);
				Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], tx);
				dst[y * newWidth + x] = Color.Lerp(bottom, top, ty);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}
}
