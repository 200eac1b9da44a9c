/*
 * Plain invite data fields; GetInvitePriceHandler overwrites invite_award.
 */
using UnityEngine;

public class ServerInviteCtrl {
	
	public string open_time;
	
	public string[] invite;
	
	public string invite_code;
	
	public int[] invite_award;
}
