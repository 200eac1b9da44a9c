/*
 * Shows the wild-pet banner. Open activates TRoot, restarts every position and color tween, and
 * sets the name label. After a 2.5 wait on EchoSystem it raises WhenOverCall.
 */
using UnityEngine;

public class PetAppear : HxSingleMono<PetAppear> {
    public GameObject TRoot;
    public UILabel CatchPetName;
    public TweenPosition[] PositionTweener;
    public TweenColor[] ColorTweener; 
    public Evn WhenOverCall = new Evn();
    public Echo EchoSystem = new Echo(Echo.THREAD.Single);
    // Update is called once per frame
    public void Update()
    {
        EchoSystem.Read();
        if(Input.GetKeyDown(KeyCode.O))
        {
            Open();
        }
    }
    public void Start()
    {
        Hide();
    }
    public void Open()
    {
        Show();
        // The [ff0000] and [-] markup colors only the pet name red in the NGUI label.
        CatchPetName.text = "Wild [ff0000]" + HxSingleton<StageData>.Ins.CatchPetName.ToString() + "[-] appears";
        EchoSystem.Add(ShowOver, 2.5f);
    }
    void Show()
    {
        TRoot.SetActive(true);
        for(int Dex=0; Dex<PositionTweener.Length; Dex++)
        {
            // Reset before Play makes each tween start from its beginning on every Open.
            PositionTweener[Dex].Reset();
            PositionTweener[Dex].Play(true);
        }
        for(int Dex=0; Dex<ColorTweener.Length; Dex++)
        {
            ColorTweener[Dex].Reset();
            ColorTweener[Dex].Play(true);
        }
    }
    void Hide()
    {
        TRoot.SetActive(false);
    }
    void ShowOver()
    {
        WhenOverCall.Go();
    }
}
