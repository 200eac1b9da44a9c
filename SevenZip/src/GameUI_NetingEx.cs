/*
 * Shows and hides one root GameObject through a static instance, and starts hidden when Awake
 * runs.
 */
using UnityEngine;

public class GameUI_NetingEx : MonoBehaviour {

    public static GameUI_NetingEx Ins;

    public GameObject root;

    void Awake() {
        Ins = this;
        HideNetingUI();
    }

    public void AppearNetingUI() {
        root.SetActive(true);
    }

    public void HideNetingUI() {
        root.SetActive(false);
    }
}
