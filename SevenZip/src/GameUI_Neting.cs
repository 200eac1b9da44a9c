/*
 * Shows a loading overlay in two ways, both by toggling the first child object. OpenUI(GameUIType)
 * marks a request as pending and shows the pet and background only after appearTime (0.8 s).
 * OpenUI(float) shows the overlay and lets Update close it once its timer reaches the given time
 * and no request is pending. CloseUI marks the request finished and hides everything.
 */
using System;
using UnityEngine;

public class GameUI_Neting : GameUI {

    public static GameUI_Neting Ins;

    public UnityEngine.GameObject pet;
    public UILabel info;
    public UISprite bg;

    private float _time;
    public bool open = false;
    private bool auto = false;
    private float appearTime = 0.8f;
    private float alwaysAppearTime = 0.0f;
    private bool netWorkOver = true;

    void Awake() {
        Ins = this;
    }

    /// <summary>
    /// Timed mode. It leaves netWorkOver as it is, so a request that is still pending keeps the
    /// overlay up past the time limit.
    /// </summary>
    public void OpenUI(float _alwaysAppearTime) {
        auto = false;
        alwaysAppearTime = _alwaysAppearTime;

        base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        open = true;
    }

    /// <summary>
    /// Later calls made while the overlay is open only mark a request as pending, so the delayed
    /// pet appearance is scheduled once per opening.
    /// </summary>
    public override void OpenUI(GameUIType _type) {
        netWorkOver = false;
        if (open)
            return;

        base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        open = true;

        base.Invoke("PetAppear", appearTime);
    }

    public override void CloseUI(GameUIType type) {
        netWorkOver = true;
        base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        this.pet.SetActive(false);
        this.bg.enabled = false;

        // The visuals are hidden even when the overlay was not open. Only the state reset is
        // skipped.
        if (!open)
            return;

        open = false;
        auto = false;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void AppearUI() {
        base.AppearUI();
    }
    public override void HideUI() {
        base.HideUI();
    }
    public override void Init() {
        base.Init();
    }
    public override void InitCallBack() {
        base.InitCallBack();
    }
    public override void UnitCallBack() {
        base.UnitCallBack();
    }

    /// <summary>
    /// Setting auto stops the Update timer until the next OpenUI(float) call clears it.
    /// </summary>
    private void Close() {

        base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        open = false;
        auto = true;
        this._time = 0f;
    }

    private void PetAppear() {
        this.pet.SetActive(true);
        this.bg.enabled = true;
    }

    void Update() {

        if (open) {
            int now = (int)Time.realtimeSinceStartup;

            int tmp = now % 4;
        }

        if (open && !auto) {
            this._time += Time.deltaTime;
            // Closes once the accumulated unscaled-frame time reaches alwaysAppearTime and no
            // request is pending.
            if (this._time >= this.alwaysAppearTime && netWorkOver) {
                this.Close();
            }
        }
    }
}
