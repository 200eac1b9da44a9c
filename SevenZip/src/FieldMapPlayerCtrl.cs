/*
 * Spawns the player's avatar model under PlayerRoot, puts every transform in it on this object's
 * layer, and drives its Animation. Setting State cross-fades to "Idle_1" or "Run". When GamePlayer
 * reports a role change, the old model is destroyed and a new one is spawned the same way. State
 * should only be set after Start has assigned Anim, because the setter plays the animation at
 * once.
 */
using UnityEngine;

/// <summary>
/// 開啟角色狀態
/// 待機 = 0
/// 跑步 = 1
/// </summary>
public class FieldMapPlayerCtrl : MonoBehaviour
{
    public static FieldMapPlayerCtrl instance;
    public GameObject PlayerRoot;

    private Animation Anim;
    private FieldMapPlayerState state;
    public FieldMapPlayerState State
    {
        get
        {
            return state;
        }
        set
        {
            // Replays the animation on every set, even when the state is unchanged.
            state = value;
            PlayAnim();
        }
    }

    void OnDestroy()
    {
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack -= HandlegameChangePlayerRoleTypeOKCallBack;
        instance = null;
        Anim = null;
    }

    void Awake()
    {
        instance = this;
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack += HandlegameChangePlayerRoleTypeOKCallBack;
    }

    private void HandlegameChangePlayerRoleTypeOKCallBack()
    {
        // Anim sits on the spawned model's root, so this destroys the whole previous model.
        Destroy(Anim.gameObject);

        GameObject tmp = LoadPlayerModeCtrl.Instance.GetPlayer(GamePlayer.Instance.data.avatar);

        tmp.transform.parent = PlayerRoot.transform;

        tmp.transform.localPosition = Vector3.zero;
        tmp.transform.localScale = Vector3.one;
        tmp.transform.localRotation = Quaternion.identity;

        Anim = tmp.GetComponent<Animation>();

        // Includes the root itself, so the entire model ends up on this object's layer.
        Transform[] childs = tmp.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            t.gameObject.layer = gameObject.layer;
        }
    }

    void Start()
    {
        // Writes the field rather than the property, because Anim does not exist yet and PlayAnim
        // would dereference it.
        state = FieldMapPlayerState.Idle;


        GameObject tmp = LoadPlayerModeCtrl.Instance.GetPlayer(GamePlayer.Instance.data.avatar);

        tmp.transform.parent = PlayerRoot.transform;

        tmp.transform.localPosition = Vector3.zero;
        tmp.transform.localScale = Vector3.one;
        tmp.transform.localRotation = Quaternion.identity;

        Anim = tmp.GetComponent<Animation>();

        Transform[] childs = tmp.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            t.gameObject.layer = gameObject.layer;
        }

        AnimationSetup();
    }

    private void PlayAnim()
    {
        if (state == FieldMapPlayerState.Idle)
        {
            // Idle stops all other clips with a 0.1 s fade, while Run uses CrossFade's default
            // fade time.
            Anim.CrossFade("Idle_1", 0.1f, PlayMode.StopAll);
        }
        else if (state == FieldMapPlayerState.Run)
        {
            Anim.CrossFade("Run");
        }
    }

    private void AnimationSetup()
    {
        Anim.CrossFade("Idle_1", 0.1f, PlayMode.StopAll);
    }
}
