/*
 * Switches the scene between a pet view and a skill view by turning cameras and objects on and
 * off, and plays a box animation followed by a staged reveal of skill items. ShowSkills starts the
 * box tweens. After BoxMoveOver is called, the next frame with a touch starts the PlaySkils
 * coroutine. The latest instance to wake is stored in a static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectEffect : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this field, so when there are several copies only the last one to wake
    /// can be reached here.
    /// </summary>
    public static ObjectEffect instance;

    public GameObject petCamera;
    public GameObject skillCamera;
    public GameObject petObj;
    public GameObject skillsObj;
    public GameObject particleObj;

    public GameObject skillItemsObj;
    public TweenPosition boxTweenPos;
    public TweenRotation boxTweenRota;
    public TweenScale boxTweenScale;
    public TweenPositionEx[] tweenPosExs;
    public TweenScale[] tweenScales;

    /// <summary>
    /// BoxMoveOver sets this flag, and it is cleared before the coroutine starts. Each BoxMoveOver
    /// call therefore allows only one reveal, however long the touch lasts.
    /// </summary>
    private bool isBoxPlayOver;

    private void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            ShowSkills();
        }

        if (isBoxPlayOver && Input.touchCount > 0)
        {
            isBoxPlayOver = false;
            StartCoroutine( PlaySkils());
        }
    }

    public void ShowBall()
    {
        particleObj.SetActive(true);
        petCamera.SetActive(true);
        skillCamera.SetActive(false);
        petObj.SetActive(true);
        skillsObj.SetActive(false);
    }

    public void ShowSkills()
    {
        PlayBox();

        particleObj.SetActive(true);
        petCamera.SetActive(false);
        skillCamera.SetActive(true);
        petObj.SetActive(false);
        skillsObj.SetActive(true);
    }

    /// <summary>
    /// 关闭全部
    /// </summary>
    public void CloseAll()
    {
        particleObj.SetActive(false);
        petCamera.SetActive(false);
        skillCamera.SetActive(false);
        petObj.SetActive(false);
        skillsObj.SetActive(false);
    }

    public void BoxMoveOver()
    {
        isBoxPlayOver = true;
    }

    /// <summary>
    /// Resets the position, rotation and scale tweens to their start and replays them. It also
    /// hides the skill items. Both this method and PlaySkils read indices 0 to 9, so tweenScales
    /// must hold at least ten entries, and PlaySkils needs the same from tweenPosExs.
    /// </summary>
    public void PlayBox()
    {
        boxTweenPos.gameObject.SetActive(true);

        boxTweenPos.Reset();
        boxTweenPos.enabled = true;
        boxTweenPos.Play(true);

        boxTweenRota.Reset();
        boxTweenRota.enabled = true;
        boxTweenRota.Play(true);

        boxTweenScale.Reset();
        boxTweenScale.enabled = true;
        boxTweenScale.Play(true);

        skillItemsObj.SetActive(false);

        for (int i = 0; i < 10; i++)
        {
            tweenScales[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The waits come after items 2 and 6. Items 0 to 2 appear together, items 3 to 6 appear one
    /// second later, and items 7 to 9 appear after one more second. Only then is the box's scale
    /// object hidden.
    /// </summary>
    IEnumerator PlaySkils()
    {
        skillItemsObj.SetActive(true);

        for (int i = 0; i < 10; i++)
        {
            TweenScale scale = tweenScales[i];
            scale.Reset();
            scale.enabled = true;
            scale.gameObject.SetActive(true);
            scale.Play(true);

            TweenPositionEx posEx = tweenPosExs[i];
            posEx.Reset();
            posEx.enabled = true;
            posEx.gameObject.SetActive(true);
            posEx.Play(true);

            if (i == 2 || i == 6)
                yield return new WaitForSeconds(1.0f);
        }
        boxTweenScale.gameObject.SetActive(false);
    }
}
