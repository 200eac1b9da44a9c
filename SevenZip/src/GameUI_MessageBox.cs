/*
 * Shows a modal box with a title, a message and up to three buttons (OK, Cancel, center), plus a
 * separate one-button tip box. Buttons are wired by method name, so clicks come back to Close,
 * Quit or CloseMessageTipBox on this object. OpenAndInitCai picks the text from an error type. It
 * uses fixed English strings when no language dictionary is loaded, and otherwise looks up
 * localized text at the error code plus 20000. The open paths in OpenAndInitCai notify
 * GameUI_MainManager.uiManager through MessageBoxAppear, the close paths call MessageBoxHide, and
 * both close paths then raise sendAgainCallBack.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameUI_MessageBox : GameUI {

    public MessageBoxType messageBoxType;
    public UIButtonMessage okButton;
    public UIButtonMessage cancelButton;
    public UIButtonMessage centerButton;
    public UILabel title;
    public UILabel message;
    public UnityEngine.GameObject root;
    public UnityEngine.GameObject hide;
    public List<int> args;

    /// <summary>
    /// Static handle to the box. It is assigned in Start, so it stays null until this component's
    /// Start has run.
    /// </summary>
    public static GameUI_MessageBox g_messageBox;

    //消息提示框
    public UnityEngine.GameObject messageTipBox;
    public UnityEngine.GameObject messageTipHide;
    public UILabel messageTipText;
    public UIButtonMessage messageTipBtnMsg;

    public delegate void SendAgainCallBack();

    /// <summary>
    /// Raised after every close of either the main box or the tip box. Subscribers are not removed
    /// here, so a handler fires again on each later close.
    /// </summary>
    public event GameUI_MessageBox.SendAgainCallBack sendAgainCallBack;

    private void Start() {
        GameUI_MessageBox.g_messageBox = this;
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
    }

    //打开消息提示框
    public void OpenMessageTipBox(string text) {
        this.messageTipBox.SetActive(true);
        this.messageTipHide.SetActive(true);
        this.messageTipText.text = text;

        // The tip button calls CloseMessageTipBox on this object by name, which hides the tip box
        // and raises sendAgainCallBack.
        this.messageTipBtnMsg.target = base.gameObject;
        this.messageTipBtnMsg.functionName = "CloseMessageTipBox";
    }

    public void CloseMessageTipBox() {
        if (GameUI_MainManager.uiManager != null) {
            GameUI_MainManager.uiManager.MessageBoxHide();
        }
        this.messageTipBox.SetActive(false);
        this.messageTipHide.SetActive(false);

        if (this.sendAgainCallBack != null)
            this.sendAgainCallBack();
    }

    public void OpenMessageBox(string text) {
        this.root.SetActive(true);
        this.hide.SetActive(true);

        this.message.text = text;

        // Only the center button is shown for a plain message, and it is wired to Close.
        this.okButton.gameObject.SetActive(false);
        this.cancelButton.gameObject.SetActive(false);
        this.centerButton.gameObject.SetActive(true);

        this.centerButton.target = base.gameObject;
        this.centerButton.functionName = "Close";
    }

    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);
        this.Close();
    }

    public void OpenAndInitCai(GameErrorType _type) {
        if (GameUI_MainManager.uiManager != null) {
            GameUI_MainManager.uiManager.MessageBoxAppear();
        }

        this.root.SetActive(true);
        this.hide.SetActive(true);

        // Integer form of the error code, used below to build the language lookup key.
        int type = (int)_type;

        // A disconnect shows OK and Cancel and hides the center button. The wiring further down
        // makes OK close the box and Cancel quit the application.
        if (_type == GameErrorType.ON_ERROR) {
            this.title.text = "Tips";
            this.message.text = "Disconnected";

            this.okButton.gameObject.SetActive(true);
            this.cancelButton.gameObject.SetActive(true);
            this.centerButton.gameObject.SetActive(false);

            this.centerButton.target = base.gameObject;
        } else if (_type == GameErrorType.SESSION_INVALID) {
            this.title.text = "Tips";
            this.message.text = "Login again";

            this.okButton.gameObject.SetActive(false);
            this.cancelButton.gameObject.SetActive(false);
            this.centerButton.gameObject.SetActive(true);

            this.centerButton.target = base.gameObject;
        } else {
            // Fallback used when the language dictionary is not loaded. An error type not listed
            // in the switch leaves whatever message text was shown before.
            if (ClientLanguageData.Instance.dic == null) {

                this.title.text = "Tips";

                switch (_type) {
                case GameErrorType.SERVER_UPDATE_FAIL_ERROR:
                    this.message.text = "Update Failed";
                    break;
                case GameErrorType.SESSION_EMPTY_ERROR:
                    this.message.text = "Login again";
                    break;
                case GameErrorType.SESSION_INVALID:
                    this.message.text = "Login again";
                    break;
                case GameErrorType.EMAIL_OR_PASSWORD_ERROR:
                    this.message.text = "Name or Password is wrong";
                    break;
                case GameErrorType.ON_ERROR:
                    this.message.text = "Error";
                    break;
                case GameErrorType.EMAIL_TOO_SHORT:
                    this.message.text = "Name is too short";
                    break;
                case GameErrorType.PASSWORD_TOO_SHORT:
                    this.message.text = "Password is too short";
                    break;
                case GameErrorType.EMAIL_TOO_LONG:
                    this.message.text = "Name is too long";
                    break;
                case GameErrorType.PASSWORD_TOO_LONG:
                    this.message.text = "Password is too long";
                    break;
                case GameErrorType.EMAIL_EMPTY_ERROR:
                    this.message.text = "User name is empty";
                    break;
                case GameErrorType.PASSWORD_EMPTY_ERROR:
                    this.message.text = "Password is empty";
                    break;
                case GameErrorType.EMAIL_ALREADY_EXISTS_ERROR:
                    this.message.text = "Name is already used";
                    break;
                }
            } else {
                this.title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_22);
                // The lookup key is the error code plus 20000, so an error value of 5 reads entry
                // 20005.
                this.message.text = ClientLanguageData.Instance.GetLanguage(type + 20000);
            }

            this.okButton.gameObject.SetActive(false);
            this.cancelButton.gameObject.SetActive(false);
            this.centerButton.gameObject.SetActive(true);
        }

        // All three buttons are retargeted every time, whether visible or not, so a hidden button
        // keeps a valid target.
        this.centerButton.target = base.gameObject;

        // SESSION_INVALID is the only type whose center button quits. Every other type's center
        // button just closes.
        if (_type == GameErrorType.SESSION_INVALID) {
            this.centerButton.functionName = "Quit";
        } else {
            this.centerButton.functionName = "Close";
        }

        this.cancelButton.target = base.gameObject;
        this.cancelButton.functionName = "Quit";

        this.okButton.target = base.gameObject;
        this.okButton.functionName = "Close";
    }

    /// <summary>
    /// Same box as the single-argument overload, but it always reads localized text and replaces
    /// every "###" in the message with arg1. It has no fallback when the dictionary is missing, and
    /// only the center Close button is shown.
    /// </summary>
    public void OpenAndInitCai(GameErrorType _type, string arg1) {
        if (GameUI_MainManager.uiManager != null) {
            GameUI_MainManager.uiManager.MessageBoxAppear();
        }

        this.root.SetActive(true);
        this.hide.SetActive(true);

        int type = (int)_type;

        this.title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_22);
        this.message.text = ClientLanguageData.Instance.GetLanguage(type + 20000);
        this.message.text = this.message.text.Replace("###", arg1);
        
        this.okButton.gameObject.SetActive(false);
        this.cancelButton.gameObject.SetActive(false);
        this.centerButton.gameObject.SetActive(true);

        this.centerButton.target = base.gameObject;
        this.centerButton.functionName = "Close";
    }

    /// <summary>
    /// Hides the box and its overlay, then raises sendAgainCallBack. CloseUI and CloseBoxPanel both
    /// end here.
    /// </summary>
    private void Close() {
        if (GameUI_MainManager.uiManager != null) {
            GameUI_MainManager.uiManager.MessageBoxHide();
        }
        
        this.root.SetActive(false);
        this.hide.SetActive(false);

        switch (this.messageBoxType) {
        case MessageBoxType.MESSAGEBOX_NOT_ENOUGH_POWER:    
            break;
        case MessageBoxType.MESSAGEBOX_NOT_ENOUGH_GOLD:     
            break;
        case MessageBoxType.MESSAGEBOX_NOT_ENOUGH_GEM:      
            break;
        case MessageBoxType.MESSAGEBOX_NOT_ENOUGH_TRAINPOINT:
            break;
        }

        if (this.sendAgainCallBack != null)
            this.sendAgainCallBack();
    }

    /// <summary>
    /// Only replaces the message text. It does not show the box or change any button.
    /// </summary>
    public void OkOrCancelPanel(string text) {
        this.message.text = text;
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor, so only the log line shows there.
    /// </summary>
    private void Quit() {

        Debug.Log("Quit");

        Application.Quit();

    }
    /// <summary>
    /// Public entry point to the private Close, with the same hide-and-callback behaviour.
    /// </summary>
    public void CloseBoxPanel()
    {
        Close();
    }
}
