/*
 * Maps SCENE values to scene names and starts scene loads. Init fills the map on first use. Each
 * load records the previous scene in TempScene and the target in NowScene before starting Unity's
 * async load. The fight variants first store the fight type on Stage and FightResultManager.
 * LoadLoadingScene and AddLoadFightScene load "LoadScene" instead, leaving NowScene set to the
 * target scene name, and FightSceneReset swaps the two names back.
 */
using UnityEngine;
using System.Collections.Generic;
public class SceneManager : HxSingleton<SceneManager>
{
    public enum SCENE
    {
        Guide,
        Guide_AutoSkill,
        Guide_Support,
        Gold,
        Pve,
        Pvp,
        Medal,
        Pvb,
        Boss,
        Match,
        Catch,
        Tower,
        Elite,
        Reward,
        Lobby,
        City,
        FieldMap,
        GoogleMap,
    }

    public bool LoadLobby = false;
    /// <summary>
    /// Name of the scene most recently requested through this class.
    /// </summary>
    public string NowScene = string.Empty;
    /// <summary>
    /// Name of the scene that was current before the latest request; FightSceneReset swaps it with
    /// NowScene.
    /// </summary>
    public string TempScene = string.Empty;

    public Dictionary<SCENE, string> Str = new Dictionary<SCENE, string>();
    
    private void Init()
    {
        // The Count guard makes Init run its adds once; calling Add again with an existing key
        // would throw. Every SCENE value gets an entry.
        if (Str.Count <= 0)
        {
            Str.Add(SCENE.Guide, "Guide");
            Str.Add(SCENE.Guide_Support, "Battle_Support");
            Str.Add(SCENE.Guide_AutoSkill, "Battle_AutoSkill");
            Str.Add(SCENE.Pvp, "Battle_PVP");
            Str.Add(SCENE.Medal, "Battle_Medal");
            Str.Add(SCENE.Pve, "Battle_PVE");
            Str.Add(SCENE.Gold, "Battle_Gold");
            Str.Add(SCENE.Catch, "Battle_Catch");
            Str.Add(SCENE.Pvb, "Battle_PVB");
            Str.Add(SCENE.Match, "Battle_Match");
            Str.Add(SCENE.Boss, "Battle_Boss");
            Str.Add(SCENE.Tower, "Battle_Tower");
            Str.Add(SCENE.Elite, "Battle_Elite");
            Str.Add(SCENE.Reward, "Reward");
            Str.Add(SCENE.Lobby, "Lobby");
            Str.Add(SCENE.City, "City");
            Str.Add(SCENE.FieldMap, "FieldMap");
            Str.Add(SCENE.GoogleMap, "GoogleMap");
        }
      
    }
    void Load(SCENE tag)
    {
        if (PlayerMoveCtrl.instance != null)
            PlayerMoveCtrl.instance.SavePlayerPos();
        Init();
        Debug.Log("Load Scene: " + tag);
        // Unlike the other loaders, this one has no fallback when NowScene is empty, so the first
        // load leaves TempScene empty.
        TempScene = NowScene;
        NowScene = Str[tag].ToString();
        Application.LoadLevelAsync(NowScene);
        
    }
    public AsyncOperation LoadSlowly(SCENE tag)
    {
        if (PlayerMoveCtrl.instance != null)
            PlayerMoveCtrl.instance.SavePlayerPos();
        Init();
        Debug.Log("Load Scene: " + tag);
        TempScene = NowScene;
        // On the first load NowScene is still empty, so the loaded level's name is recorded
        // instead.
        if (TempScene.Equals(string.Empty))
        {
            TempScene = Application.loadedLevelName;
        }
        NowScene = Str[tag].ToString();
        return Application.LoadLevelAsync(NowScene);
    }

    public void AddLevel(SCENE tag)
    {
        Init();
        Debug.Log("Add Scene: " + tag);
        // This uses the enum's own name, not the Str mapping; for example, Pve loads "Pve" rather
        // than "Battle_PVE".
        Application.LoadLevelAdditiveAsync(tag.ToString());  
    }

    public void Load(SCENE tag, FightType TypeID)
    {
        // The fight type is set before the load starts, so both objects hold it when the scene
        // load begins.
        Stage.Ins.type = TypeID;
        FightResultManager.Ins.types   = TypeID;
        Debug.Log(TypeID);
        Load(tag);
    }
    public AsyncOperation LoadFightSlowly(SCENE tag, FightType TypeID)
    {
        Stage.Ins.type = TypeID;
        FightResultManager.Ins.types = TypeID;
        return  LoadSlowly(tag);
    }

    public void LoadLoadingScene(SCENE tag, FightType TypeID)
    {
        Stage.Ins.type = TypeID;
        FightResultManager.Ins.types = TypeID;
        if (PlayerMoveCtrl.instance != null)
            PlayerMoveCtrl.instance.SavePlayerPos();

        Init();
        TempScene = NowScene;
        if (TempScene.Equals(string.Empty))
        {
            TempScene = Application.loadedLevelName;
        }
        NowScene = Str[tag].ToString();
        // The loading scene is what actually loads here, while NowScene already holds the target
        // battle scene name.
        Application.LoadLevelAsync("LoadScene");
      
    }

    public void AddLoadFightScene(SCENE tag, FightType TypeID)
    {
        Stage.Ins.type = TypeID;
        FightResultManager.Ins.types = TypeID;
        if (PlayerMoveCtrl.instance != null)
            PlayerMoveCtrl.instance.SavePlayerPos();

        Init();
        TempScene = NowScene;
        if (TempScene.Equals(string.Empty))
        {
            TempScene = Application.loadedLevelName;
        }
        NowScene = Str[tag].ToString();
        // The flag is set before the additive load of "LoadScene" is requested.
        LoadSceneCtrl.wasLoadFightScene = true;
        Application.LoadLevelAdditive("LoadScene");
    }

    public void FightSceneReset()
    {
        // For example, NowScene "Battle_PVE" with TempScene "Lobby" becomes NowScene "Lobby" and
        // TempScene "Battle_PVE".
        string temp = TempScene;
        TempScene = NowScene;
        NowScene = temp;
    }
}
