/*
 * Pairs a merit integer with a list of DropCtrl entries.
 */
using System.Collections.Generic;

public class ServerInfectMeritAwardCtrl
{
    public int merit;
    public List<DropCtrl> drop;
}
