/*
 * Drives the opening sequence after role creation. The chosen name is sent to login, then a chain
 * of tween and camera-fade callbacks leads either on to the arena (JJC) animation, the first fight
 * and its dialogue, or back to role choice. Each step is started by the previous step's finish
 * callback, which is passed as a method-name string (callWhenFinished or the scene manager fade
 * calls). These private handlers are therefore reached by name, so renaming one cuts the chain
 * without any compile error. Ins holds the live instance from Awake until OnDestroy.
 */
using UnityEngine;

public class BeginAnimationCon : MonoBehaviour 
{
    public static BeginAnimationCon Ins;
    public GameObject chooseRoleRoot;
    public GameObject pvpRoot;
    public GameObject fieldMapRoot;
    public GameObject APrelubeRoot;
    public GameObject beginFont;
    public TweenAlpha ta_BlckTx;
    public GameObject nextSetUI;
    public GameObject bigTx;
    public GameObject bt_Skip;
    public TweenPosition tp_JJC;
    public TweenScale ts_JJC;

    public string RoleName;
    public int sex;
    public int roleId;

    void OnDestroy()
    {
        Ins = null;
        tp_JJC = null;
        ts_JJC = null;
        ta_BlckTx = null;
    }

    void Awake()
    {
        Ins = this;
    }

    void Start () 
    {

        StartCoroutine(PELTERIA_Helper.YieldLoadCurrentSceneLightMap("CJ1012"));
        TitleFadeCameraCtrl.Instance.FadeOutTitleCamera();

    }

    /// <summary>
    /// Only caches the values; nothing is sent until SetNickName uses them.
    /// </summary>
    public void SaveRoleInfo(string name,int sex,int roleid)
    {
        RoleName = name;
        this.sex = sex;
        roleId = roleid;
    }
    public void SetNickName()
    {
        // The handler is attached before the request so the reply can't be missed, and SetNameOK
        // detaches it, so each SetNickName call gets one callback.
        LoginCtrl.setNameOKCallback += this.SetNameOK;
        LoginCtrl.SetPlayerName(RoleName, sex, roleId);
    }
    public void SetNameOK()
    {
        PELTERIA_Helper.SaveNoobGuidanceName( RoleName , "T1001" );
        LoginCtrl.setNameOKCallback -= this.SetNameOK;
        // The prelude and skip button appear only after the name is accepted; background music
        // stays hidden until AnimationOverFadeIn calls PlayCurrentBGM.
        APrelubeRoot.SetActive(true);
        bt_Skip.SetActive(true);
        PELTERIA_SceneManager.Ins.HideCurrentBGM();
    }
    private void BigTxDisplayOver()
    {
        nextSetUI.SetActive(true);
        // Disabling the tween and copying its to value snaps the field map to its end position
        // even if the move was cut off midway.
        fieldMapRoot.GetComponent<TweenPosition>().enabled = false;
        fieldMapRoot.transform.localPosition = fieldMapRoot.GetComponent<TweenPosition>().to; 
    }
    public void AnimationOver()
    {
        // Names AnimationOverFadeIn on this object as the callback of a 0.5 second camera fade.
        PELTERIA_SceneManager.Ins.SceneCameraFadeIn("AnimationOverFadeIn",gameObject,0.5f);       
    }
    public void AnimationOverFadeIn()
    {
        fieldMapRoot.GetComponent<TweenPosition>().enabled = false;
        fieldMapRoot.transform.localPosition = fieldMapRoot.GetComponent<TweenPosition>().to; 
        bigTx.SetActive(false);
        chooseRoleRoot.SetActive(true);
        // Role choice is set up while the screen is covered, then the camera fades back over 0.8
        // seconds; AnimationOverFadeOut is an empty end callback.
        chooseRoleRoot.GetComponent<CreatRoleStep4>().DoBeforeEntering();
        PELTERIA_SceneManager.Ins.SceneCameraFadeOut( "AnimationOverFadeOut", gameObject, 0.8f);
        PELTERIA_SceneManager.Ins.PlayCurrentBGM();
    }
    private void AnimationOverFadeOut()
    {
    }
    // 竞技场动画播放完成
    public void JJCAnimationPlayOver()
    {
        // The black overlay fades from alpha 0 to 1. Its color is set to the start alpha by hand
        // so it already matches the tween before the tween's first update.
        ta_BlckTx.Reset();
        ta_BlckTx.GetComponent<UITexture>().color = new Color(0, 0, 0, 0);
        ta_BlckTx.from = 0;
        ta_BlckTx.to = 1;
        ta_BlckTx.Play(true);
        ta_BlckTx.callWhenFinished = "JJcFadeInOver";
    }
    // 淡入结束回调函数
    private void JJcFadeInOver()
    {
        // With the screen black, the overlay fades from 1 back to 0 while the first fight opens
        // for roleId and the arena root is hidden; JJcFadeOutOver then starts the dialogue.
        ta_BlckTx.Reset();
        ta_BlckTx.GetComponent<UITexture>().color = new Color(0, 0, 0, 1);
        ta_BlckTx.from = 1;
        ta_BlckTx.to = 0;
        ta_BlckTx.Play(true);
        ta_BlckTx.callWhenFinished = "JJcFadeOutOver";
        BeginFirstFightCtrl.Ins.Open(roleId);
        pvpRoot.SetActive(false);
    }
    // 淡出结束回调函数
    private void JJcFadeOutOver()
    {
        // 播放开始对话战斗
        BeginAnimationDialogue.Ins.BeginFightDialgoue1();
    }
    // 右边地图移动到位
    public void FieldMapMoveOver()
    {
        // Clearing the callback name keeps this handler from running again if the tween is played
        // later.
        fieldMapRoot.GetComponent<TweenPosition>().callWhenFinished = string.Empty;
        ClickNextStepBt();        
    }
    // 提示按钮被点击
    private void ClickNextStepBt()
    {
        AnimationOver();
        nextSetUI.SetActive(false);
    }
    // 左边黑幕移动到位
    private void BgBlckEffOver()
    {
        fieldMapRoot.SetActive(false);
        beginFont.SetActive(true);
		// When the key lock reports false, ClickSkipAnimation runs at once, hiding the skip button
		// and calling InitLoginDate.
		if( PELTERIA_Helper.GetKeyLock() == false)
		{
        	ClickSkipAnimation();
		}
    }
    // 字体效果结束时间
    private void FontEffOver()
    {
        ta_BlckTx.Reset();
        ta_BlckTx.GetComponent<UITexture>().color = new Color(0, 0, 0, 1);
        ta_BlckTx.from = 1;
        ta_BlckTx.to = 0;
        ta_BlckTx.Play(true);
        ta_BlckTx.callWhenFinished = "FadeOutOver";
        // Uses the same fade-from-black pattern as JJcFadeInOver: role choice is hidden and the
        // arena root shown behind the overlay. FadeOutOver then plays the arena position and scale
        // tweens.
        chooseRoleRoot.SetActive(false);
        // 播放JJC动画
        pvpRoot.SetActive(true);
        PELTERIA_SceneManager.Ins.PlayerFirstFightBGM();
    }
    // 淡入效果完成事件
    public void FadeOutOver()
    {
        tp_JJC.Play(true);
        ts_JJC.Play(true);
    }
    public void ClickSkipAnimation()
    {
        bt_Skip.SetActive(false);
		LoginCtrl.InitLoginDate();
    }

}
