using UnityEngine;

/// <summary>
/// The end of a fight: Open shows the win or the loss panel by Stage's result. The reward box takes
/// clicks only once the win panel has counted up (GameWin enables Box).
/// </summary>
public class RewardManager : HxSingleMono<RewardManager>
{
    public GameObject WinRoot;
    public GameObject LoseRoot;
    public BoxCollider Box;

    public void Open()
    {
        bool win = HxSingleton<Stage>.Ins.Result;
        WinRoot.SetActive(win);
        LoseRoot.SetActive(!win);
        Box.enabled = false;
    }

    public void PlayerWinSound()
    {
        HxSingleMono<Sounder>.Ins.Play(audio, "PlayerWin");
    }
}
