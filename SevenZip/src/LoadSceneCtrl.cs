/*
 * Runs the loading screen shown between scenes. Start picks either an additive fight-scene load or
 * a normal load, and Update fills a timed progress bar. The load coroutines keep this object alive
 * through the switch and hold activation until the bar sets LoadOver. They then report to
 * GameUI_CallBack and destroy the screen, whose OnDestroy clears the shared icon and pet caches.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 切换场景时的加载界面脚本
/// </summary>
public class LoadSceneCtrl : MonoBehaviour
{
    public Transform Slider;
    public UILabel Text_Progress;
    public Transform PiKaQiu;

    /// <summary>
    /// Bar fraction from 0 to 1. It is driven by time, not by the real load progress; with the
    /// default ProgressSpeed of 0.1 it fills in about ten seconds.
    /// </summary>
    private float progress = 0;

    public bool loadLobby;

    private AsyncOperation Async = null;
    private AsyncOperation LobbyAsync = null;

    public bool LoadOver = false;
    public UITexture tx_Load;
    public GameObject pikaqiuPic;
    public UILabel label_Tips;



    private float time;

    public float ProgressSpeed = 0.1f;

    public string LoadName = string.Empty;

    public int maxSceneTxCount = 5;

    /// <summary>
    /// Static one-shot flag: Start reads it and clears it, so only the next loading screen takes
    /// the fight-scene path.
    /// </summary>
    public static bool wasLoadFightScene = false;
    void Awake()
    {
        pikaqiuPic.SetActive(PELTERIA_Helper.GetKeyLock());
        tx_Load.gameObject.SetActive(PELTERIA_Helper.GetKeyLock());
    }

    void Start()
    {
        Slider.transform.localScale = new Vector3(1, 14, 0);
        LoadName = HxSingleton<SceneManager>.Ins.NowScene;

        // The lobby request is consumed here so later loads do not add the lobby again.
        loadLobby = PELTERIA_SceneManager.Ins.LoadLobby;
        if (loadLobby)
        {
            PELTERIA_SceneManager.Ins.LoadLobby = false;
        }

        time = Time.time;

        if (wasLoadFightScene)
        {
            StartCoroutine(LoadFightScene());
            wasLoadFightScene = false;
        }
        else
        {
            if (ScenePrevObjManager.Ins != null)
            {
                ScenePrevObjManager.Ins.DoDestorySceneObj();
            }
            //加载要进入的主场景，添加协程
            StartCoroutine(LoadScene());
        }


        // Random.Range with ints excludes the upper bound, so the +1 picks from Load_1 to Load_5
        // by default.
        string texName = "Load_" + Random.Range(1, maxSceneTxCount + 1);
        tx_Load.mainTexture = HxSingleton<HxIO>.Ins.LoadSceneTx(texName);
        tx_Load.MakePixelPerfect();

        string content = "Tips：";
        string id = string.Empty;
        int nowLv = GamePlayer.Instance.data.playerLevel;
        // Levels up to 15 use Tips_01, 16 to 30 use Tips_02 and above 30 use Tips_03. The chosen
        // id needs at least one dialog entry.
        if (nowLv <= 15)
        {
            id = "Tips_01";
        }
        else if (nowLv <= 30)
        {
            id = "Tips_02";
        }
        else
        {
            id = "Tips_03";
        }
        ClientDialogCtrl[] dialogs = ClientDialogData.Instance.GetDialogById(id);
        content += dialogs[Random.Range(0, dialogs.Length)].info;

        label_Tips.text = content;
    }

    void Update()
    {
        if (Async != null)
        {
            if (progress < 1)
            {
                progress += Time.deltaTime * ProgressSpeed;
                // Reaching 1 returns before the bar is drawn; the next frame takes the else
                // branches and sets LoadOver.
                if (progress >= 1)
                {
                    progress = 1;
                    return;
                }
                else if (progress == 0)
                {
                    progress = 0.01f;
                }
                // The bar's x scale reaches 533 when full, and the marker moves right by the same
                // amount per frame.
                Slider.transform.localScale = new Vector3(progress * 533, 14, 0);
                Text_Progress.text = ((int)(progress * 100)).ToString();
                PiKaQiu.position += new Vector3(533 * Time.deltaTime * ProgressSpeed, 0, 0);
            }
            else if (loadLobby)
            {
                if (LobbyAsync != null)
                {
                    LoadOver = true;
                }
            }
            else
            {
                LoadOver = true;
            }
        }
    }

    private IEnumerator LoadScene()
    {
        if (LoadName.Equals(string.Empty))
        {
            yield break;
        }
        GameObject.DontDestroyOnLoad(this.gameObject);
        Async = Application.LoadLevelAsync(LoadName);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        //阻止当加载完成自动切换  
        if (!loadLobby) Async.allowSceneActivation = false;
        // Unity halts progress at 0.9 while activation is held, so the loop breaks there instead
        // of waiting for isDone.
        while (!Async.isDone)
        {
            //进度条达到该值时变为0.9...&百分之百加载完成 


            if (Async.progress >= 0.9f)
                break;
            yield return 0;
        }

        yield return 0;

        if (loadLobby)
        {
            LobbyAsync = Application.LoadLevelAdditiveAsync("Lobby");
            LobbyAsync.allowSceneActivation = false;
            // The same wait-at-0.9 pattern holds the additive Lobby until it is nearly loaded,
            // then lets it activate.
            while (!LobbyAsync.isDone)
            {
                if (LobbyAsync.progress >= 0.9f)
                    break;
                yield return 0;
            }
            LobbyAsync.allowSceneActivation = true;
        }


        while (!LoadOver) yield return new WaitForSeconds(Time.deltaTime);
        // The main scene activates only once the bar has finished.
        if (!loadLobby) Async.allowSceneActivation = true;
        yield return 0;
        //预显示组件
        GameUI_CallBack.Instance.LoadSceneOver(LoadName);
        yield return 0;
        //销毁自身
        Destroy(this.gameObject);
    }

    private IEnumerator LoadFightScene()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
        Async = Application.LoadLevelAdditiveAsync(LoadName);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        // The additive load keeps the current scene, and the coroutine waits here until loading
        // completes.
        yield return Async;

        while (!LoadOver) yield return 0;

        // The previous scene's object is kept across loads and hidden instead of destroyed.
        if (ScenePrevObjManager.Ins != null)
        {
            ScenePrevObjManager.Ins.DontDestoryOnLoadSceneObj();
            ScenePrevObjManager.Ins.HideObj();
        }


        yield return 0;
        //预显示组件
        GameUI_CallBack.Instance.LoadSceneOver(LoadName);
        yield return 0;
        //销毁自身
        Destroy(this.gameObject);
    }



    void OnDestroy()
    {
        tx_Load = null;
        PiKaQiu = null;
        Async = null;
        LobbyAsync = null;

        HxSingleton<HxIO>.Ins.ICON.Clear();
        HxSingleton<HxIO>.Ins.PrefabPet.Clear();

        Resources.UnloadUnusedAssets();
    }
}
