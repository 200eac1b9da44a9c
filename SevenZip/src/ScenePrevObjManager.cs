/*
 * Publishes the last-awakened instance as Ins so the loading screen can keep, hide, show or
 * destroy this object across scene switches.
 */
using UnityEngine;

public class ScenePrevObjManager : MonoBehaviour
{
    public static ScenePrevObjManager Ins;

    void Awake()
    {
        Ins = this;
    }

    public void DontDestoryOnLoadSceneObj()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void HideObj()
    {
        gameObject.SetActive(false);
    }

    public void AppleObj()
    {
        gameObject.SetActive(true);
    }

    public void DoDestorySceneObj()
    {
        GameObject.Destroy(gameObject);
    }
}
