/*
 * Moves this menu's local z to -1000 with High and back to 0 with Low, reached through the static
 * Ins set in Awake.
 */
using UnityEngine;

/// <summary>
/// 用来处理新手引导问题：新手引导的时候需要将下方选单的z值降下来 
/// 开始引导的时候就调用此脚本的方法High 引导关闭后就调用Low
/// </summary>
public class GameUI_DownMenu : MonoBehaviour {

	public static GameUI_DownMenu Ins;

	void Awake(){
		Ins = this;
	}

	public void High(){
		Vector3 v = this.gameObject.transform.localPosition;
		v.z = -1000;
		this.gameObject.transform.localPosition = v;
	}

	public void Low(){
		Vector3 v = this.gameObject.transform.localPosition;
		v.z = 0;
		this.gameObject.transform.localPosition = v;
	}
}
