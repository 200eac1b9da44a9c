/*
 * Handles the invite prompt. OK sends the message and returns to the fight-back scene when the
 * server callback arrives. Cancel returns at once.
 */
using UnityEngine;

public class PVBInviteFriend : MonoBehaviour
{

		public void OK ()
		{

				GameInfect.Instance.SendFriendThisMessageId ();

				ServerInfect.Instance.serverInfectSendFriendCallBack += HandleserverInfectSendFriendCallBack;
				
		}

		void HandleserverInfectSendFriendCallBack (string messageId)
		{
				// Unsubscribes first, so only one callback triggers the scene load.
				ServerInfect.Instance.serverInfectSendFriendCallBack -= HandleserverInfectSendFriendCallBack;
				PELTERIA_SceneManager.Ins.LoadFightGomeBackScene ();
		}

		public void Cancel ()
		{
				PELTERIA_SceneManager.Ins.LoadFightGomeBackScene ();
		}
}
