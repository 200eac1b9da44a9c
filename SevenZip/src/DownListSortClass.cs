/*
 * Sorts GameCardCtrl objects by ascending level through the non-generic IComparer interface. It
 * also turns a ServerStateType into its display word.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownListSortClass : IComparer
{
    public DownListSortClass()
    {

    }

    /// <summary>
    /// Returns 1 when the first card's level is higher, -1 when it is lower and 0 when the levels
    /// are equal. A null or non-card argument throws inside the try, gets logged and counts as
    /// equal.
    /// </summary>
    int IComparer.Compare(object obj1, object obj2)
    {

        int result = 0;

        try
        {
            GameCardCtrl Card_1 = obj1 as GameCardCtrl;
            GameCardCtrl Card_2 = obj2 as GameCardCtrl;

            if (Card_1.level > Card_2.level)
            {
                result = 1;
            }
            else if (Card_1.level < Card_2.level)
            {
                result = -1;
            }

        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }

        return result;

    }


    /// <summary>
    /// Any state without a case returns null.
    /// </summary>
    public string GetServerState(ServerStateType type)
    {
        switch (type)
        {
            case ServerStateType.New: return "Suggest";
            case ServerStateType.Full: return "Full";
            case ServerStateType.Normal: return "Smooth";
            case ServerStateType.Stop: return "Close";
            case ServerStateType.Wait: return "Repair";
        }
        return null;
    }

}
