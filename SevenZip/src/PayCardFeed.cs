/*
 * Extends ServerFeedBackBase with a single list of DropCtrl entries.
 */
using System.Collections.Generic;

public class PayCardFeed:ServerFeedBackBase
{
    public List<DropCtrl> drop;
}
