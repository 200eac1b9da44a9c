/*
 * Shows an update prompt. RequireUpdate shows a single-button dialog and CanOrNotUpdate shows a
 * confirm and cancel pair; each sets the message text and activates the first child as the panel.
 * The button handlers raise matching events, which do nothing when no one has subscribed.
 */
using UnityEngine;

public class UpdateGameManager : MonoBehaviour
{
	public static UpdateGameManager Ins;
	public GameObject centerObj;
	public GameObject confirmObj;
	public GameObject cancelObj;
	public UILabel tipsLabel;
	public delegate void UpdateGameOkCallBack();
	public event UpdateGameOkCallBack updateGameOkCallBack;
	public delegate void ConfirmUpdateOkCallBack();
	public event ConfirmUpdateOkCallBack confirmUpdateOkCallBack;
	public delegate void CancelUpdateOkCallBack();
	public event CancelUpdateOkCallBack cancelUpdateOkCallBack;
	
	void Awake()
	{
		// When more than one instance exists, the last one to wake is kept.
		Ins = this;
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void RequireUpdate(string msg)
	{
		tipsLabel.text = msg;
		// Child 0 must be the dialog root. The three button objects are toggled so that only one
		// layout shows.
		transform.GetChild(0).gameObject.SetActive(true);
		confirmObj.SetActive(false);
		cancelObj.SetActive(false);
		centerObj.SetActive(true);
	}
	
	public void CanOrNotUpdate(string msg)
	{
		tipsLabel.text = msg;
		transform.GetChild(0).gameObject.SetActive(true);
		confirmObj.SetActive(true);
		cancelObj.SetActive(true);
		centerObj.SetActive(false);
	}
	
	public void UpdateGame()
	{
		if (updateGameOkCallBack != null)
			updateGameOkCallBack();
	}
	
	public void ConfirmUpdate()
	{
		if (confirmUpdateOkCallBack != null)
			confirmUpdateOkCallBack();
	}
	
	public void CancelUpdate()
	{
		if (cancelUpdateOkCallBack != null)
			cancelUpdateOkCallBack();
	}
}
