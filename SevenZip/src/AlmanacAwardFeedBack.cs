/*
 * Holds a list of DropCtrl entries alongside integer type and value fields.
 */
using System.Collections.Generic;

public class AlmanacAwardFeedBack
{
    public List<DropCtrl> drop;
    public int type;
    public int value;
}
