/*
 * Holds one message text in a public string field for other code.
 */
using UnityEngine;


public class Msg
{
	public string msg;


}
