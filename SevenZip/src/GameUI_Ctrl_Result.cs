/*
 * Holds the labels of the melt result panel. Init resets the four seed counters to "x0" before new
 * counts are written, and leaves the crystal labels to the caller.
 */
using UnityEngine;

public class GameUI_Ctrl_Result : MonoBehaviour
{
    public UILabel seed1;
    public UILabel seed2;
    public UILabel seed3;
    public UILabel seed4;
    public UILabel getCrystal;
    public UILabel allCrystal;

    public void Init()
    {
        seed1.text = "x0";
        seed2.text = "x0";
        seed3.text = "x0";
        seed4.text = "x0";
    }
}
