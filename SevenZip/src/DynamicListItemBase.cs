/*
 * Base class for a pooled list entry: on Start it finds the DynamicListManagerBase on its parent,
 * and it forwards any drag delta that is not zero on both axes to that manager's SetDirection.
 */
using UnityEngine;

public class DynamicListItemBase : MonoBehaviour {
    public DynamicListManagerBase manager;
    public virtual void Start()
    {
        Init();
    }
    public virtual void  Init()
    {

        manager = this.transform.parent.gameObject.GetComponent<DynamicListManagerBase>();
    }
	
	void Update () {
	
	}

    public virtual void SetDirection(Vector2 delta)
    {
        if (delta.x != 0 || delta.y != 0)
        {
            manager.SetDirection(delta);
        }
    }
    public virtual void OnDrag(Vector2 delta)
    {
        SetDirection(delta);
    }

}
