/*
 * One medal row: chip and gravel counts, quality, icons and text.
 */
using UnityEngine;

public class ClientMedalCtrl
{
    public int chip;
    public string desc;
    public int gravel;
    public string icon;
    public string name;
    public int quality;
    public string[] chipicon;
}
