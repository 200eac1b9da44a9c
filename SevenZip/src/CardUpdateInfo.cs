/*
 * Holds a card's current and next level, experience and config entries.
 */
using UnityEngine;

public class CardUpdateInfo {
	public int nowLevel;
	public int nowExp;
	public int nextLevel;
	public int nextExp;
	public ClientCardCtrl nowData;
	public ClientCardCtrl nextData;
}
