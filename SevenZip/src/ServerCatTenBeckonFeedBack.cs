/*
 * Pairs one ServerCatTenCtrl with a list of ServerCatBeckonCtrl entries.
 */
using System.Collections.Generic;

public class ServerCatTenBeckonFeedBack
{
    public ServerCatTenCtrl beckonFeedBackStruct;
    public List<ServerCatBeckonCtrl> beckonBlessList;
}
