/*
 * ItemLimitCtrl holds an item id, a count and a private list of BoardCtrl, each made of three
 * strings.
 */
using System.Collections.Generic;

public class ItemLimitCtrl
{
    public string itemId;
    public int count;
    private List<BoardCtrl> boards;
}

public class BoardCtrl
{
    public string boardBigTitle;
    public string boardSmallTitle;
    public string boardInfo;
}
