// Stands in for NGUI 2.x widgets: UIWidget, UILabel, UISprite, UITexture, UIFont, UIAtlas (they hold what is set; nothing is drawn).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}
}

public class UIFont : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public UIFont font;
	public int lineWidth;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;

	// Printed size in units of the font size (the label's scale): half a unit a character, one a line,
	// lines wrapped at lineWidth pixels.
	public Vector2 relativeSize
	{
		get
		{
			float charWidth = 0.5f;
			float scale = transform.localScale.x;
			int perLine = lineWidth > 0 && scale > 0f ? Mathf.Max(1, (int)(lineWidth / (charWidth * scale))) : int.MaxValue;
			int longest = 0, lines = 0;
			foreach (string line in (text ?? "").Split('\n'))
			{
				int len = line.Length;
				lines += Mathf.Max(1, len / perLine + (len % perLine > 0 ? 1 : 0));
				longest = Mathf.Max(longest, Mathf.Min(len, perLine));
			}
			return new Vector2(longest * charWidth, lines);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;

	// The widget takes the texture's size in pixels.
	public override void MakePixelPerfect()
	{
		if (mainTexture != null)
			transform.localScale = new Vector3(mainTexture.width, mainTexture.height, 1f);
		base.MakePixelPerfect();
	}
}
