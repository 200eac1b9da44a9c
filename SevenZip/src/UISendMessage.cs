/*
 * Component that forwards a GameObject to the method named funName on the class named className,
 * through MonoManager.Ins.InvokeDllMethod, with the object wrapped in a ParamData tagged as
 * GameObject.
 */
using UnityEngine;

public class UISendMessage : MonoBehaviour {

    public string className;
    public string funName = "BtnMessage";


    public void DLLSendMessage(GameObject obj)
    {
        MonoManager.Ins.InvokeDllMethod(className, funName, false, new ParamData(typeof(GameObject), obj));
    }

}
