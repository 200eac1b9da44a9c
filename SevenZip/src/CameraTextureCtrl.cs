using UnityEngine;

public class CameraTextureCtrl : MonoBehaviour {
	public static string path = "Protrait";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// 调用头像，
	/// 获取头像对象 ---->  GetHeadportrait()
	/// 头像position ---->  set-image_NGUI.transform.localPosition = new Vector3(0,-10,0);
	/// 头像scale    ---->  set-image_NGUI.transform.localScale = new Vector3(120,120,0);
	/// </summary>
	public static Texture2D GetHeadportrait()
	{
		// Uses the first texture under Resources/Protrait, so an empty folder throws. EncodeToPNG
		// needs a readable texture.
		Object[] objs = Resources.LoadAll(path,typeof(Texture2D));
		Texture2D texture2d = objs[0] as Texture2D;
		Texture2D newtexture2d = new Texture2D(100, 100);
		// LoadImage resizes to the image's own size, so Bilinear brings it back to 100×100.
		newtexture2d.LoadImage( texture2d.EncodeToPNG() );
		TextureScale.Bilinear(newtexture2d, 100, 100);
		newtexture2d.Apply();
		return newtexture2d;
	}
}
