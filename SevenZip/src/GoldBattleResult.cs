/*
 * Runs the gold-battle result panel. Open shows the root, and on a win it also shows the win group
 * and subscribes a one-shot handler to ServerBattle's gold-battle-end event. That handler plays
 * the win sound, stores the gold and crystal amounts and starts a count-up in Update. The count-up
 * ends after two seconds, or at once via ClickNextBoxCollider; either way the final values are
 * shown with the over group. ClickOver then loads the return scene.
 */
using UnityEngine;

public class GoldBattleResult : MonoBehaviour {
    public static GoldBattleResult Ins;

    public Transform left;
    public Transform right;
	public Transform bg_Lan;
    public GameObject root;
    public GameObject root_Win; 
    public UILabel label_Gold;
    public UILabel label_LingJing;

    public GameObject nextBoxCollider;
    public GameObject root_Over;

    bool isBeginAdd = false;

    int addGold;
    int addCrystal;

    float currentTime = 0;
    
    void OnEnable()
    {
		Vector3 bg_lanPos=bg_Lan.localScale;
		// The blue background's x scale becomes the distance spanned by the left and right
		// anchors. For example, x positions -200 and 250 give a width of 450.
		bg_lanPos.x=Mathf.Abs(left.localPosition.x)+Mathf.Abs(right.localPosition.x);
		bg_Lan.localScale=bg_lanPos;
    }

    void Awake()
    {
        Ins = this;
    }

    public void Open(bool isWin)
    {
        Debug.Log("Open The Panel");

        root.SetActive(true);

        if (isWin)
        {
            root_Win.SetActive(true); 
            ServerBattle.Instance.endGoldBattleOKCallBack += HandleendGoldBattleOKCallBack;
        }
    }

  

    void HandleendGoldBattleOKCallBack(int addGold, int addLingJing)
    {
        ServerBattle.Instance.endGoldBattleOKCallBack -= HandleendGoldBattleOKCallBack;
        HxSingleMono<RewardManager>.Ins.PlayerWinSound();
        this.addGold = addGold;
        this.addCrystal = addLingJing;
        // Starting the count-up only after the server reply keeps Update idle until the amounts
        // are known.
        isBeginAdd = true;
        currentTime = 0;

        nextBoxCollider.SetActive(true);
    }


    void Update()
    {
        if (isBeginAdd)
        {
            // At half of deltaTime per frame, currentTime reaches 1 after about two seconds, and
            // both labels lerp from 0 to their totals.
            currentTime += Time.deltaTime * 0.5F;
            label_Gold.text = ((int)Mathf.Lerp(0, addGold, currentTime)).ToString();
            label_LingJing.text = ((int)Mathf.Lerp(0, addCrystal, currentTime)).ToString();
            if (currentTime >= 1)
            {
                isBeginAdd = false;
                nextBoxCollider.SetActive(false);

                root_Over.SetActive(true);

                label_Gold.text = addGold.ToString();
                label_LingJing.text = addCrystal.ToString();
            }
        }
    }

    /// <summary>
    /// Skips the rest of the count-up and ends in the same state as Update's finishing branch.
    /// </summary>
    void ClickNextBoxCollider()
    {
        isBeginAdd = false;
        nextBoxCollider.SetActive(false);

        root_Over.SetActive(true);

        label_Gold.text = addGold.ToString();
        label_LingJing.text = addCrystal.ToString();
    }

    void ClickOver()
    {
        PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
    }
}
