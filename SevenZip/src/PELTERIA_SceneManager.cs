/*
 * Persistent scene-transition controller: Awake stores the instance in Ins and keeps it across
 * loads. Begin* methods hand a target scene to SceneManager.LoadLoadingScene. When GameUI_CallBack
 * raises loadSceneOverCallBack with the loaded scene's name, LoadSceneOver dispatches to a
 * YieldLoadScene_* method that sets CurrentSceneType, restores UI according to the previous scene
 * in TempScene, restarts music with a fade and opens the camera. isResetCity selects the reset
 * path, TempSceneType and TempFightType hold a pending fight, and lobbyObj caches the "Lobby"
 * object that is kept or destroyed across loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PELTERIA_SceneManager : MonoBehaviour
{
    //------------------------------//
    public static PELTERIA_SceneManager Ins;
	public Texture2D LoginTexture;

    //for overlap camera fade out  
    private GameObject ITween_FadeBG;
    public float FadeTime = 0.5f;

//-----CameraFade_Over

    public static string LoadLevelName;
	public static SceneManager.SCENE CurrentSceneType = SceneManager.SCENE.City;
	public bool LoadLobby;

    AsyncOperation Async;
    void Awake()
    {
        // Ins points at the most recently awakened instance; DontDestroyOnLoad keeps this object,
        // its audio and its callbacks alive across scene loads.
        Ins = this;
		DontDestroyOnLoad (gameObject);
    }
   

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so LoadSceneOver runs for each load that
        // finishes while this component exists.
        GameUI_CallBack.Instance.loadSceneOverCallBack += LoadSceneOver;
        // Reuses iTween's existing camera-fade object if one is up, otherwise creates one from
        // LoginTexture at depth 200. It is kept across loads so a fade can span a scene change.
        if (iTween.CamerFadeObj != null)
        {
            ITween_FadeBG = iTween.CamerFadeObj;
        }
        else
        {
            ITween_FadeBG = iTween.CameraFadeAdd(LoginTexture, 200);
        }
        DontDestroyOnLoad(ITween_FadeBG);

        SetLobbyDontDestroy();
    }

    void OnDestroy()
    {
        GameUI_CallBack.Instance.loadSceneOverCallBack -= LoadSceneOver;
    }

    public AudioClip CityBGM;

    public AudioClip FieldMapBGM;

    public AudioClip FirstFightBGM;

    public AudioSource source;
	
//-----------------------for city

    public void PlayCityBGM()
    {
        SetCityBGM();

        // Starts silent, then iTween raises the volume of this GameObject's AudioSource to 1, at
        // pitch 1, over 0.5 s.
        source.volume = 0f;
        source.Play();
        iTween.AudioTo(this.gameObject, 1f, 1f, 0.5f);
    }

//-----------------------for field map

    public void PlayFieldMapBGM()
    {
        SetFieldMapBGM();

        source.volume = 0f;
        source.Play();
        iTween.AudioTo(this.gameObject, 1f, 1f, 0.5f);
    }

    public void PlayCurrentBGM()
    {
        // Fades in without calling Play, so it is only audible if the source is already playing.
        source.volume = 0f;
        iTween.AudioTo(this.gameObject, 1f, 1f, 0.5f);
    }

    public void HideCurrentBGM()
    {
        // Fades to silence over 0.5 s but leaves the clip playing, so PlayCurrentBGM can bring it
        // back.
        source.volume = 1f;
        iTween.AudioTo(this.gameObject, 0f, 1f, 0.5f);
    }
//----------------------- for field map
    public void PlayerFirstFightBGM()
    {
        SetFirstFightBGM();

        source.volume = 0f;
        source.Play();
        iTween.AudioTo(this.gameObject, 1f, 1f, 0.5f);
    }

    
    void SetCityBGM()
    {
        source.clip = CityBGM;
    }
    
    void SetFieldMapBGM()
    {
        source.clip = FieldMapBGM;
    }
  
    void SetFirstFightBGM()
    {
        source.clip = FirstFightBGM;
    }
	//------- CameraFade -------//

	public GameObject box_Coll;

	/// <summary>
	/// box_Coll is active while a fade is treated as running: the fade methods switch it on, and
	/// CloseBoxColl switches it off after a delay.
	/// </summary>
	public bool IsCameraFadePlay()
	{
		return box_Coll.activeSelf;
	}

	// Scene camera fade out.
	public void SceneCameraFadeOut(string onComplete)
	{
		// No camera tween runs here: box_Coll is up for 0.1 s, then CloseBoxColl runs.
		box_Coll.gameObject.SetActive(true);
		Invoke("CloseBoxColl", 0.1f);
		
		//DropItemDetailManager Drag Close
		if (DropItemDetailManager.Ins != null)
			DropItemDetailManager.Ins.CloseItem();
	}

	// Scene camera fade out.
	public void SceneCameraFadeOut(string onComplete, GameObject target, float t)
	{
		// The overlay starts fully opaque and is tweened to amount 0 over t. onComplete must not
		// be null because Equals is called on it, and an empty string means no completion
		// callback.
		ITween_FadeBG.GetComponent<GUITexture>().color=new Color(1,1,1,1);
		if (onComplete.Equals(string.Empty))
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", t));
		}
		else
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", t, "oncomplete", onComplete, "oncompletetarget", target));	
		}
		box_Coll.gameObject.SetActive(true);
		// box_Coll closes after FadeTime regardless of t.
		Invoke("CloseBoxColl", FadeTime);
		
		//DropItemDetailManager Drag Close
		if (DropItemDetailManager.Ins != null)
			DropItemDetailManager.Ins.CloseItem();
	}

	// Scene camera fade In.
	public void SceneCameraFadeIn(string onComplete)
	{
        // Music fades to silence over FadeTime while the overlay goes from clear (alpha 0) to
        // amount 1, covering the screen.
        iTween.AudioTo(this.gameObject, 0f, 1f, FadeTime);

		ITween_FadeBG.GetComponent<GUITexture>().color=new Color(1,1,1,0);
		if (onComplete.Equals(string.Empty))
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", FadeTime));
		}
		else
		{
			// iTween sends the completion message to this GameObject, so onComplete must name a
			// method on one of its components.
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", FadeTime, "oncomplete", onComplete, "oncompletetarget", this.gameObject));
		}
		box_Coll.gameObject.SetActive(true);
		Invoke("CloseBoxColl", FadeTime);
	}
	
	// Scene camera fade In with target
	public void SceneCameraFadeIn(string onComplete, GameObject target, float t)
	{
        // Same as the one-argument fade-in, but the tween lasts t and the completion message goes
        // to target; box_Coll still closes after FadeTime.
        iTween.AudioTo(this.gameObject, 0f, 1f, FadeTime);

		ITween_FadeBG.GetComponent<GUITexture>().color=new Color(1,1,1,0);
		if (onComplete.Equals(string.Empty))
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", t));
		}
		else
		{
			iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", t, "oncomplete", onComplete, "oncompletetarget", target));
		}
		box_Coll.gameObject.SetActive(true);
		Invoke("CloseBoxColl", FadeTime);            
	}
	
	public void CloseFadeBg()
	{
		ITween_FadeBG.GetComponent<GUITexture>().color=new Color(1,1,1,0);
	}

	/// <summary>
	/// Every fade method calls this by name through Invoke, so renaming it breaks them. It also
	/// tells GameUI_CallBack that the blocking box has closed.
	/// </summary>
	public void CloseBoxColl()
	{
		box_Coll.gameObject.SetActive(false);
		GameUI_CallBack.Instance.SceneManagerCloseBoxOver();
	}
	#region Scene机制
	
	SceneManager.SCENE TempSceneType;
	FightType TempFightType;
	
	IEnumerator AutoLoadScene(SceneManager.SCENE type)
	{
		Async = HxSingleton<SceneManager>.Ins.LoadSlowly(type);
		// With allowSceneActivation false, Unity holds load progress at 0.9. The loop waits for
		// that point and then lets the scene activate; the other load coroutines follow the same
		// pattern.
		Async.allowSceneActivation = false;
		while (!Async.isDone && Async.progress <0.9f)
		{
			yield return 0;
		}
		Async.allowSceneActivation = true;
	}
	
	
	IEnumerator LoadFightScene(SceneManager.SCENE tag, FightType TypeID)
	{
		Async = HxSingleton<SceneManager>.Ins.LoadFightSlowly(tag, TypeID);
		Async.allowSceneActivation = false;
		while (!Async.isDone && Async.progress <0.9f)
		{
			yield return 0;
		}
		Async.allowSceneActivation = true;
	}
	
	/// <summary>
	/// 跟Title切换完毕后，Load Lobby
	/// </summary>
	IEnumerator AddLoadLobbyScene()
	{
		// Loads Lobby additively, so the current scene stays loaded.
		Async = Application.LoadLevelAdditiveAsync("Lobby");
		Async.allowSceneActivation = false;
		while (!Async.isDone && Async.progress <0.9f)
		{
			yield return 0;
		}
		Async.allowSceneActivation = true;
	}
	
	
	
	
/// <summary>
/// 从GameBattleList进入FieldMap后，开始Load场景
/// </summary>
	
	public void BeginLoadFieldMap()
	{
		LoadFieldMapCameraFadeOver();
	}
	
	void LoadFieldMapCameraFadeOver()
	{
		// Lobby must be marked persistent before the load starts, or it is unloaded with the
		// current scene.
		SetLobbyDontDestroy();
		HxSingleton<SceneManager>.Ins.LoadLoadingScene(SceneManager.SCENE.FieldMap, HxSingleton<FightResultManager>.Ins.types);
	}
	
	/// <summary>
	/// 已經到New Field Map 開始弄UI and BSG
	/// </summary>
	void YieldLoadScene_FieldMap()
	{
        CurrentSceneType = SceneManager.SCENE.FieldMap;

		if (GameUI_MainManager.uiManager != null)
		{
			GameUI_MainManager.uiManager.SetLobbyCameraState(true);
		}

		// TempScene names the scene being left. Coming from City needs no UI restore, each battle
		// name reopens its own UI, and the noob-guidance check runs only when none of these match.
		if (HxSingleton<SceneManager>.Ins.TempScene.Equals(SceneManager.SCENE.City.ToString()))
		{
		}
		else if (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_PVB"))
		{
            GameUI_Con_GodMain.Ins.OpenInfectHitOverUI();
		}
        else if (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Catch"))
        {
            GameUI_Con_PetCapTure.Ins.DoCaptrueComeBack();
        }
        else if (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Gold"))
        {
            GameUI_Con_GoldBattle.Ins.InstanceUIObj();
        }
		else if(NoobGuidanceCtrl.Instance!=null)
		{
			NoobGuidanceCtrl.Instance.CheckIsOpenNoob();
		}


        // Field-map music restarts from silence and fades in over FadeTime while
        // SceneCameraFadeOut briefly raises box_Coll.
        source.volume = 0f;
        SetFieldMapBGM();
        source.Play();
		iTween.AudioTo(this.gameObject, 1f, 1f, FadeTime);

		this.SceneCameraFadeOut(string.Empty);
		
		// Reopens the battle list UI only when GameUI_GameBattleList is not already open.
		if (GameUI_Con_ListBattle.Ins != null && GameUI_GameBattleList.Ins == null)
		{
			GameUI_Con_ListBattle.Ins.InstanceUIObj();
		}
		
			GameUI_CallBack.Instance.FightComeBack();		
	}

	#region load to ciry
	
	public void BeginLoadCity()
	{
		LoadCityCameraFadeOver();
	}
	
	void LoadCityCameraFadeOver()
	{
		
		HxSingleton<SceneManager>.Ins.LoadLoadingScene(SceneManager.SCENE.City, HxSingleton<FightResultManager>.Ins.types);
	}

	/// <summary>
	/// 已經到New Scene 開始弄UI and BSG
	/// </summary>
	void YieldLoadScene_City()
	{
        CurrentSceneType = SceneManager.SCENE.City;

		if (GameUI_MainManager.uiManager != null)
		{
			GameUI_MainManager.uiManager.SetLobbyCameraState(true);
		}

		string FromScene = HxSingleton<SceneManager>.Ins.TempScene;
        // Arriving from FieldMap, Guide, Title or TitleNew needs no battle UI; only a Guide
        // arrival also opens the wake-up UI, and only when it exists.
        if (FromScene.Equals(SceneManager.SCENE.FieldMap.ToString())
            || FromScene.Equals(SceneManager.SCENE.Guide.ToString())
			|| FromScene.Equals("Title")|| FromScene.Equals("TitleNew"))
		{
            if (FromScene.Equals(SceneManager.SCENE.Guide.ToString()) && GameUI_Con_WakeUp.Ins != null)
            {
				
                GameUI_Con_WakeUp.Ins.InstanceUIObj();
            }
            
		}
        else if (FromScene.Equals("Battle_PVB"))
        {
            GameUI_Con_GodMain.Ins.OpenInfectHitOverUI();
        }
        else if (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Catch"))
        {
            GameUI_Con_PetCapTure.Ins.DoCaptrueComeBack();
        }
        else if (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Gold"))
        {
            GameUI_Con_GoldBattle.Ins.InstanceUIObj();
        }
		else if(NoobGuidanceCtrl.Instance!=null)
		{
			NoobGuidanceCtrl.Instance.CheckIsOpenNoob();
		}
        // Caches and keeps the Lobby object if none is cached yet.
        SetLobbyDontDestroy();

		
        source.volume = 0f;
        SetCityBGM();
        source.Play();
		
		iTween.AudioTo(this.gameObject, 1f, 1f, FadeTime);

		this.SceneCameraFadeOut(string.Empty);
		
		if (GameUI_GameBattleList.Ins != null)
		{
			GameUI_GameBattleList.Ins.Close();
		}

				GameUI_CallBack.Instance.FightComeBack();
	}
	#endregion

	///////////
	#region load to google

	public void BeginLoadGoogleMap()
	{
		LoadGoogleMapCameraFadeOver();
	}

	void LoadGoogleMapCameraFadeOver()
	{
		SetLobbyDontDestroy();
		
		HxSingleton<SceneManager>.Ins.LoadLoadingScene(SceneManager.SCENE.GoogleMap, FightType.None);
	}

	/// <summary>
	/// 已經到New Scene 開始弄UI and BSG
	/// </summary>
	void YieldLoadScene_GoogleMap()
	{
        CurrentSceneType = SceneManager.SCENE.GoogleMap;
		
		if(GameUI_MainManager.uiManager != null)
		{
			GameUI_MainManager.uiManager.OpenGoogleMapUIOver();
		}
		
		// Google map music starts at full volume with no fade-in, using the field map clip.
		source.volume = 1f;
		SetFieldMapBGM();
		source.Play();
		
		this.SceneCameraFadeOut(string.Empty);

		if (GameUI_GameBattleList.Ins != null)
		{
			GameUI_GameBattleList.Ins.Close();
		}
	}
	#endregion
	
	public void BeginLoadFightScene(SceneManager.SCENE tag, FightType TypeID)
	{
		// Stored in fields because LoadFightCameraFadeOver takes no arguments.
		TempSceneType =tag;
		TempFightType = TypeID;
		LoadFightCameraFadeOver() ;
	}

	
	void LoadFightCameraFadeOver() 
	{

		source.clip = null;
		
		// Runs first so lobbyObj is cached. For Pve with the UI manager present the Lobby is then
		// destroyed; for other fight scenes it survives the load.
		SetLobbyDontDestroy();
		//只有當現行是進到場景Battle時做刪除
        if (TempSceneType == SceneManager.SCENE.Pve && GameUI_MainManager.uiManager != null)
        {
            DestroyLobbyScene();
        }
        HxSingleton<SceneManager>.Ins.LoadLoadingScene(TempSceneType, TempFightType);
	}


	void YieldLoadScene_Fight()
	{
        CurrentSceneType = SceneManager.SCENE.Pve;
        if (GameUI_MainManager.uiManager != null)
        {
            // The lobby camera is off for fights; the city, field map and reset-city handlers
            // switch it back on.
            GameUI_MainManager.uiManager.SetLobbyCameraState(false);
        }
        this.SceneCameraFadeOut(string.Empty);
        if (GameUI_GameBattleList.Ins != null)
        {
            GameUI_GameBattleList.Ins.Close();
        }
		GameUI_CallBack.Instance.OpenFightSceneOver();
	}
	
	
	/// <summary>
	/// 有需要才做 UI deal
	/// </summary>
	void LoadFightSceneOver()
	{
		Debug.Log("111111111111");
				GameUI_CallBack.Instance.OpenFightSceneOver();
	}


	public void LoadFightGomeBackScene()
	{
		string FromScene = HxSingleton<SceneManager>.Ins.TempScene;
        string titleScene = "Title";

        // When a fight type is set, fight results are applied before the return destination is
        // chosen.
        if (HxSingleton<FightResultManager>.Ins.types != FightType.None)
		{
			//回到原來地圖方式處理
			HxSingleton<FightResultManager>.Ins.AfterLoadScene();				
			
		}
        // The destination follows the scene left before the fight. City returns to City. FieldMap
        // returns to FieldMap unless the current scene is Guide, in which case it goes to City.
        // Title goes to City with LoadLobby set. Any other TempScene starts no load.
        if (FromScene.Equals(SceneManager.SCENE.City.ToString()))
        {
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals(SceneManager.SCENE.Guide.ToString()))
            {
                LoadLobby = true; ;
                BeginLoadCity();
            }
            else
            {
                BeginLoadCity();

            }
        }
        else if (FromScene.Equals(SceneManager.SCENE.FieldMap.ToString()))
        {
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals(SceneManager.SCENE.Guide.ToString()))
            {
                LoadLobby = true; ;
                BeginLoadCity();
            }
            else
            {
                BeginLoadFieldMap();
            }
        }
        else if (FromScene.Equals(titleScene))
        {
            LoadLobby = true;
            BeginLoadCity();
        }
		
	}

    //------- UI CallBack Function -------//

    /// <summary>
   /// 資料是延遲讀取，在Battle GameBattle的 Update Loading
    /// Load Scene Over
    /// </summary>
    public void LoadSceneOver(string loadName)
    {
        // Only "City" and "FieldMap" have their own handlers; every other name, including each
        // listed battle name, falls to default and is handled as a fight scene. The City case
        // consumes isResetCity once, so a later plain city load uses YieldLoadScene_City.
        switch (loadName)
        {
            case "City":
                if (isResetCity)
                {
                    isResetCity = false;
                    YieldLoadScene_ResetCity();
                }
                else
                {
                    YieldLoadScene_City();
                }
                break;

            case "FieldMap":
                YieldLoadScene_FieldMap();
                break;
            case "Battle_PVC":
            case "Battle_PVP":
            case "Battle_GVE":
            case "Battle_TVT":
            case "Battle_Pirate":
            case "Battle_RankPVC":
            case "Battle_Machine":
            case "Battle_Capsule":
            case "Battle_PVB":
            case "Battle_Catch":
            case "Battle_Gold":
            case "PVE_BGBATTLE":
            case "PVP_BGBATTLE":
            case "Battle_ROB":
            case "PVE_RAIDSASSAULT":
            case "PVE_RAIDSBOSS":
            case "PVE_ARENA8":
            case "PVE_ARENABATTLE":
            case "Battle_GVG":
            case "Battle_RankPVPJ1":
            case "Battle_RankPVPJ2":
            default:
                YieldLoadScene_Fight();
                break;
        }
    }
    /// <summary>
    /// BeginLoadResetCity sets this before the load, and LoadSceneOver clears it when the city
    /// arrives.
    /// </summary>
    bool isResetCity;
    public void BeginLoadResetCity()
    {
        isResetCity = true;
        ResetLoadCityCameraFadeOver();
    }

    void ResetLoadCityCameraFadeOver()
    {
        // FightType.None, so no fight results are carried into the reset.
        HxSingleton<SceneManager>.Ins.LoadLoadingScene(SceneManager.SCENE.City, FightType.None);
    }

    /// <summary>
    /// 已經到New Scene 開始弄UI and BSG
    /// </summary>
    void YieldLoadScene_ResetCity()
    {
        CurrentSceneType = SceneManager.SCENE.City;
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.SetLobbyCameraState(true);
        }

        source.volume = 0f;
        SetCityBGM();
        source.Play();
        iTween.AudioTo(this.gameObject, 1f, 1f, FadeTime);
        this.SceneCameraFadeOut(string.Empty);

        if (GameUI_GameBattleList.Ins != null)
        {
            GameUI_GameBattleList.Ins.Close();
        }
		
		if( NoobGuidanceCtrl.Instance!=null && NoobGuidanceCtrl.Instance.IsBegin  )
		{
			NoobGuidanceCtrl.Instance.CloseTotalUIRoot();
		}

        // Open UI is closed first, then player info, main quest, email/explore state, player level
        // and noob guidance are reset. GameUI_Ctrl_PlayerInfo.Ins, MainQuestUICtrl.instance and
        // ServerPlayer.Instance are used without null checks and must exist.
        GameUI_MainManager.CloseAllUI();

		if(GameUI_TotalHuoDong.Ins != null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
		
		if (DialogueControl.instance != null)
		{
			DialogueControl.instance.CloseUI();
		}

		if (GameUI_FirstWakeUp.Ins != null)
		{
			GameUI_FirstWakeUp.Ins.CloseUI(GameUIType.NONE);
		}

		if (AddFriendRequestPanel_UI.instance != null)
		{
			AddFriendRequestPanel_UI.instance.ClickCancel();
		}
		if (DelFriendRequestPanel_UI.instance != null)
		{
			DelFriendRequestPanel_UI.instance.ClickCancel();
		}
		if (GameUI_GameLevelUpEff.Ins != null)
		{
			GameUI_GameLevelUpEff.Ins.CloseUI();
		}
		if (Social_ButtonRootUI.instance != null)
		{
			Social_ButtonRootUI.instance.SetRootActive(false);
		}

        GameUI_Ctrl_PlayerInfo.Ins.Init();
        MainQuestUICtrl.instance.ResetMainQuest();
        GameUI_Ctrl_PlayerInfo.Ins.ResetEmailAndExplore();
        ServerPlayer.Instance.ResetPlayerLevel();

        if (NoobGuidanceCtrl.Instance != null)
        {
            NoobGuidanceCtrl.Instance.ResetNoobGuidance();
        }
    }

    //------- LoadScene 到Field 時，要做Lobby Destroy -------//
    public void DestroyLobbyScene()
    {
        // Falls back to finding an active GameObject named Lobby; if there is none, the method
        // does nothing.
        if (lobbyObj == null)
        {
            GameObject temp = GameObject.Find("Lobby");
            if (temp == null)
            {
                return;
            }
            else
            {
                lobbyObj = temp;
            }
        }
        Destroy(lobbyObj);
        lobbyObj = null;
		// After the Lobby is destroyed, unused assets are unloaded and a garbage collection is
		// forced to release its memory.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
    }

    GameObject lobbyObj;
    public void SetLobbyDontDestroy()
    {
        // Only the first Lobby found is cached and marked persistent. While lobbyObj is set, later
        // calls do nothing; DestroyLobbyScene clears it, so the next call searches again.
        if (lobbyObj == null)
        {
            GameObject temp = GameObject.Find("Lobby");
            if (temp == null)
            {
                return;
            }
            else
            {
                lobbyObj = temp;
                DontDestroyOnLoad(lobbyObj);
            }
        }
    }
	#endregion
}
