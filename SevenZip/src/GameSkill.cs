/*
 * Lazily created singleton whose only real work is turning skill description templates into
 * display text. GetSkillDesc keeps replacing the first <id,...> placeholder with that effect's
 * fcValue plus one lvup until no '<' is left.
 */
using System;
using UnityEngine;

public class GameSkill : GameBase
{
    private static GameSkill instance;

    public static GameSkill Instance
    {
        get
        {
            if (instance == null) instance = new GameSkill();
            return instance;
        }
    }

    private GameSkill()
    {

    }

    #region Init

    public override void Init()
    {
        base.Init();
        InitCallBack();
    }


    public void InitCallBack()
    {

    }

    #endregion

    #region clear data

    public override void ClearData()
    {

    }

    #endregion

    public String GetSkillDesc(String desc)
    {
        String newDesc = desc;
        while (true)
        {
            if (newDesc.Contains("<"))
            {
                newDesc = GetSkillDescForUI(newDesc);
            }
            else
            {
                return newDesc;
            }
        }
    }

    /// <summary>
    /// Given "Deal &lt;fc1,x&gt; damage", the id is the text before the first comma, fc1. An
    /// fcValue of 20 and lvup of 5 give 25. Replace swaps every identical placeholder at once.
    /// </summary>
    private String GetSkillDescForUI(String _desc)
    {
        int leftPanhIndex = _desc.IndexOf("<");
        int rightPanhIndex = _desc.IndexOf(">");
        String temp = _desc.Substring(leftPanhIndex + 1, rightPanhIndex - leftPanhIndex - 1);
        String[] arr = temp.Split(',');
        String fcid = arr[0];
        int value =(int) (ClientSkillEffectData.Instance.dic[fcid].fcValue + ClientSkillEffectData.Instance.dic[fcid].lvup * 1);
        String result = _desc.Replace("<" + temp + ">", value.ToString());
        return result;
    }

}
