/*
 * Forwards NGUI press, drag and scroll events on this object to a UIDraggableCameraEx.
 */
using UnityEngine;

public class UIDragCameraEx : IgnoreTimeScale
{
    // Camera to drag
    public UIDraggableCameraEx draggableCamera;

    /// <summary>
    /// Hidden serialized link. Awake uses it once to find or add the camera component, then clears
    /// it.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    Component target;

    void Awake()
    {
        if (target != null)
        {
            if (draggableCamera == null)
            {
                draggableCamera = target.GetComponent<UIDraggableCameraEx>();
                if (draggableCamera == null)
                    draggableCamera = target.gameObject.AddComponent<UIDraggableCameraEx>();
            }
            target = null;
        }
        else if (draggableCamera == null)
        {
            // Without either reference, the nearest UIDraggableCameraEx among the parents is used.
            draggableCamera = NGUITools.FindInParents<UIDraggableCameraEx>(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        // Press and drag are ignored while the main UI manager reports a window shown; scroll has
        // no such check.
        if (GameUI_MainManager.uiManager != null && GameUI_MainManager.uiManager.uiAppear)
        {
            return;
        }
        // Events are forwarded only while this component is enabled, its object is active and a
        // camera was found.
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Press(isPressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (GameUI_MainManager.uiManager != null && GameUI_MainManager.uiManager.uiAppear)
        {
            return;
        }
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Drag(delta);
    }

    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
            draggableCamera.Scroll(delta);
    }
}
