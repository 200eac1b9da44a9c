/*
 * Picks a reward pet model for a city display from either the first-pay drops or the eight-day
 * awards. It loads that model under parentRoot and plays random animations on it. Start chooses
 * modName, loads the model and schedules PlayAnimation every 10 seconds after a 2 second delay.
 */
using UnityEngine;
public class CityLoadPetCtrl : MonoBehaviour
{
    public string modName;
    public Transform parentRoot;
    public CityPetType petType;
    public enum CityPetType
    {
        FirstPay,
        EightDay
    }

    Animation anim;
    SkinnedMeshRenderer meshRender;
    void OnDestroy()
    {
        anim = null;
        meshRender = null;
        parentRoot = null;
    }
    void Start()
    {
        if (petType == CityPetType.FirstPay)
        {
            // Scans every first_pay drop and keeps the model of the last entry whose type parses
            // to 1. If none does, modName keeps its inspector value, and int.Parse throws on a
            // non-numeric type.
            ClientDropCtrl[] infoArr = ClientDropData.Instance.dic["first_pay"];
            for (int i = 0; i < infoArr.Length; i++)
            {
                if (int.Parse(infoArr[i].type) == 1)
                {
                    modName = ClientCardData.Instance.dic[infoArr[i].id].model; ;
                }
            }
        }
        else
        {
            string[] openArr = ClientBaseConfig.Instance.data.open8Award;
            for (int i = 0; i < openArr.Length; i++)
            {
                // Only the first drop entry of each award id is checked; again the last type-1
                // match wins.
                ClientDropCtrl info = ClientDropData.Instance.dic[openArr[i]][0];
                if (int.Parse(info.type) == 1)
                {
                    modName = ClientCardData.Instance.dic[info.id].model; ;
                }
            }
        }
        GameObject boot = HxSingleton<HxIO>.Ins.LoadPet(modName);
        boot.transform.parent = parentRoot;
        boot.transform.localPosition = Vector3.zero;
        boot.transform.localScale = Vector3.one;
        boot.transform.localRotation = Quaternion.identity;
        foreach (Transform child in boot.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = this.gameObject.layer;
        }
        anim = boot.GetComponent<Animation>();
        anim.CrossFade("Idle");
        InvokeRepeating("PlayAnimation", 2f, 10f);
    }
    void PlayAnimation()
    {
        // Random.Range with ints excludes the upper bound, so rand runs from 0 to the clip count
        // minus one. Only 1, 2 and 3 start a clip; with 3 clips, for example, the Attack case
        // can't be drawn.
        int rand = Random.Range(0, anim.GetClipCount());
        switch (rand)
        {
            case 1:
                anim.CrossFade("Run", 0.2f, PlayMode.StopAll);
                // Run has no queued return, so PlayIdle is invoked 5 seconds later; Skill and
                // Attack instead queue Idle to follow once they finish.
                Invoke("PlayIdle", 5f);
                break;
            case 2:
                anim.CrossFade("Skill", 0.2f, PlayMode.StopAll);
                anim.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
                break;
            case 3:
                anim.CrossFade("Attack", 0.2f, PlayMode.StopAll);
                anim.CrossFadeQueued("Idle", 0.3f, QueueMode.CompleteOthers);
                break;
            case 4:

                break;
            default:
                break;
        }
    }
    void PlayIdle()
    {
        anim.CrossFade("Idle", 0.2f, PlayMode.StopAll);
    }
    void HandleloadOnePetOKCallBack(GameObject loadObj, string modelName)
    {
        if (!modelName.Equals(modName))
        {
            return;
        }
        DownloadAssetAndScene.ins.loadOnePetOKCallBack -= HandleloadOnePetOKCallBack;

        GameObject boot = (GameObject)Object.Instantiate(loadObj);
        boot.transform.parent = parentRoot;
        boot.transform.localPosition = Vector3.zero;
        boot.transform.localScale = Vector3.one;
        boot.transform.localRotation = Quaternion.identity;

        foreach (Transform child in boot.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = this.gameObject.layer;
        }
        boot.GetComponent<Animation>().CrossFade("Idle");
    }
}
