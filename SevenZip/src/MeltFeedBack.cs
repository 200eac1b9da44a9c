/*
 * Holds a crystal integer and a list of ExpSeedCtrl entries, each typed by expType.
 */
using System.Collections.Generic;
public class MeltFeedBack
{
    public int crystal;

    public List<ExpSeedCtrl> expSeedBeans;
}
