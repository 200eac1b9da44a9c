/*
 * Extends ServerFeedBackBase with an int array invite_award and a list of DropCtrl.
 */
using System.Collections.Generic;

public class ServerGetInvitePricesFeedBack : ServerFeedBackBase
{
    public int[] invite_award;
    public List<DropCtrl> drop;
}
