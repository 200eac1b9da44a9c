/*
 * Plain data holder pairing a rank with a mount value.
 */
using UnityEngine;

public class OpNewLotteryQBean {
	public int rank;
	public int mount;
}
