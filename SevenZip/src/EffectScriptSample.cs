using UnityEngine;


/// <summary>
/// Every message handler here is empty.
/// </summary>
public class EffectScriptSample : NcEffectBehaviour
{

    void Awake()
    {
    }

	void Start ()
    {	
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

    void FixedUpdate()
    {

    }

    public void LateUpdate()
    {
    }

    void OnDrawGizmos()
    {
	}
}
