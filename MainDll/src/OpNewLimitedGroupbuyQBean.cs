/*
 * Group-buy state: a count raised by each purchase, and per-id strings marked "1" after an award.
 */
using System.Collections.Generic;
using UnityEngine;
public class OpNewLimitedGroupbuyQBean {
	public int count;
	public Dictionary<string,string> items;
}
