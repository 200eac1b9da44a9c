/*
 * Holds an evolution flag, a list of DropCtrl results and a gold integer.
 */
using System.Collections.Generic;

public class MegaCardFeedBack
{
    /// <summary>
    /// 是否进化
    /// </summary>
    public bool evolutionFlag;

    public List<DropCtrl> dropBeans;

    public int gold;
}
