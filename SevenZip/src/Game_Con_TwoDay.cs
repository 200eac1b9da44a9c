using UnityEngine;

/// <summary>
/// Opener whose Awake stores the latest instance in Ins.
/// </summary>
public class Game_Con_TwoDay : GameUIConbase
{
    public static Game_Con_TwoDay Ins;

    void Awake()
    { 
		Ins = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
