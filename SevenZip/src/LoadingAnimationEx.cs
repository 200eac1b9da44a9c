/*
 * Drives a loading panel with a single and a full progress bar plus a status message. Awake stores
 * the instance in the static Ins so other code can reach the panel. SetMsg shows the panel and
 * sets the text, then either resets both bars to zero or hides them. SetSingleProgress and
 * SetFullProgress each sync a slider, a fill sprite, a moving marker and a percentage label to one
 * progress value.
 */
using UnityEngine;

public class LoadingAnimationEx : MonoBehaviour {

    public static LoadingAnimationEx Ins;

    public GameObject root;

    public UISlider singleSlider;
    public UISlider fullSlider;
    public UISprite singleSprite;
    public UISprite fullSprite;
    public Transform singleFromTr;
    public Transform singleToTr;
    public Transform fullFromTr;
    public Transform fullToTr;
    public Transform singleMoveTr;
    public Transform fullMoveTr;
    public Transform singleBallTr;
    public Transform fullBallTr;
    public UILabel singleProgressLabel;
    public UILabel fullProgressLabel;
    public UILabel statusLabel;

    private float speed = 1f;

    void Awake()
    {
        Ins = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    public void SetMsg(string msg,bool isShowProgress)
    {
        root.SetActive(true);
        statusLabel.text = msg;
        if(isShowProgress)
        {
            singleSlider.gameObject.SetActive(true);
            fullSlider.gameObject.SetActive(true);
            SetSingleProgress(0);
            SetFullProgress(0);
        }
        else
        {
            singleSlider.gameObject.SetActive(false);
            fullSlider.gameObject.SetActive(false);
        }
    }

    public void SetSingleProgress(float progress)
    {
        singleSlider.sliderValue = progress;
        singleSprite.fillAmount = progress;
        // Marker x is interpolated linearly between the from and to transforms, while y and z stay
        // at the from transform; e.g. from x -200, to x 200 and progress 0.25 give x -100.
        singleMoveTr.localPosition = new Vector3(singleFromTr.localPosition.x + progress * (singleToTr.localPosition.x - singleFromTr.localPosition.x), singleFromTr.localPosition.y, singleFromTr.localPosition.z);
        // The cast truncates, so 0.999 shows "99%".
        singleProgressLabel.text = (int)(progress * 100) + "%";
    }

    public void SetFullProgress(float progress)
    {
        fullSlider.sliderValue = progress;
        fullSprite.fillAmount = progress;
        fullMoveTr.localPosition = new Vector3(fullFromTr.localPosition.x + progress * (fullToTr.localPosition.x - fullFromTr.localPosition.x), fullFromTr.localPosition.y, fullFromTr.localPosition.z);
        fullProgressLabel.text = (int)(progress * 100) + "%";
    }

    public void ShowUI()
    {
        root.SetActive(true);
    }

    public void HideUI()
    {
        root.SetActive(false);
    }
}
