/*
 * Runs a drop-down filter for card nature: ClickMenu toggles all entries, and picking one passes
 * its nature to the pet chooser and closes the menu. natures[0] is the head whose label shows the
 * choice; picking swaps labels with the clicked entry, and nowNature lets OpenMenu swap them back
 * on the next open.
 */
using UnityEngine;
using System;

public class GameUI_Ctrl_NatureManager : MonoBehaviour
{
    public GameUI_Ctrl_Nature[] natures;
    public GameUI_Ctrl_GamePetChoose petChoose;
    public bool beOpen;
    public GameUI_Ctrl_Nature nowNature;

    public void ClickMenu()
    {
        if(beOpen)
        {
            CloseMenu();
            // Closing through the menu button clears the filter to None.
            petChoose.ChangeNature(eCardNature.None);
            beOpen = false;
        }
        else
        {
            OpenMenu();
            beOpen = true;
        }
    }

    public void Init ()
    {
        for (int i = 0; i < natures.Length; i++)
            natures[i].Init();
    }

    private void OpenMenu ()
    {
        for (int i = 0; i < natures.Length; i++)
            natures[i].Open();

        string str = natures[0].label.text;
        if (nowNature != null)
        {
            natures[0].label.text = nowNature.label.text;
            nowNature.label.text = str;
            nowNature = null;
        }
    }

    private void CloseMenu ()
    {
        for (int i = 0; i < natures.Length; i++)
            natures[i].Close();
    }

    public void ClickNature(GameObject obj)
    {
        string nature = obj.name;
        GameUI_Ctrl_Nature script = obj.GetComponent<GameUI_Ctrl_Nature>();

        string natureTemp = natures[0].label.text;
        natures[0].label.text = script.label.text;
        script.label.text = natureTemp;
        
        string str = nature.Replace("Nature", string.Empty);
        // The nature number comes from the object name: Nature3 gives 3, which is cast to
        // eCardNature.
        int natureValue = int.Parse(str);
        petChoose.ChangeNature((eCardNature)natureValue);
        CloseMenu();
        beOpen = false;

        nowNature = script;
    }
}
