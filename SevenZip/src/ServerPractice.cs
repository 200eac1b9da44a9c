/*
 * Holds the practice stats record as a lazily created single instance, which InitData replaces.
 */
using UnityEngine;
public class ServerPractice
{
    #region Static Methods

    private static ServerPractice instance;
    private ServerPractice()
    {
    
    }
    public static ServerPractice Instance 
    {
        get
        {
            if (instance == null)
                instance = new ServerPractice();
            return instance;
        }
    }

    #endregion


    public ServerPracticeCtrl data;

    /// <summary>
    /// Stores the given reference as-is, so later changes to _data are visible through data.
    /// </summary>
    public void InitData(ServerPracticeCtrl _data) 
    {
        data = _data;
    }

}
