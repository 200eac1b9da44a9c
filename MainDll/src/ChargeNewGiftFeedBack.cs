/*
 * Data holder pairing a string-keyed item count map with a score.
 */
using System.Collections.Generic;
public class ChargeNewGiftFeedBack {
	public Dictionary<string,int> items;
	public int score;
}
