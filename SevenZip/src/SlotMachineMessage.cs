using UnityEngine;

public class SlotMachineMessage : MonoBehaviour {

    public delegate void MsgCallBack();

    MsgCallBack Evn;
    public UILabel Info;
    

	// Use this for initialization
	void Start () {
        Hide();
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void CoinOut()
    {
        Info.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void Show(MsgCallBack MCB)
    {
        // The callback runs in Hide, so it fires when the message closes, not when it opens.
        Evn = MCB;

        // Every call adds 1000 gems, which Spin relies on for a refill when a stake cannot be
        // paid.
        HxSingleton<LogicSlot>.Ins.Gem += 1000;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Start also calls Hide, so a callback set before Start runs then.
        if (Evn != null)
        {
            MsgCallBack cb = Evn;
            Evn = null;
            cb();
        }

        gameObject.SetActive(false);
    }

}
