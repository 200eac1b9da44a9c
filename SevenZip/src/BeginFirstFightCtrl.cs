using UnityEngine;

/// <summary>
/// Stage of the opening fight: shown under the fade after the arena animation, with the model of
/// the role the player has just chosen standing on it.
/// </summary>
public class BeginFirstFightCtrl : MonoBehaviour
{
    public static BeginFirstFightCtrl Ins;

    public GameObject Root;
    public Transform playerRoot;

    private GameObject playerModel;

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        Ins = null;
        Root = null;
        playerRoot = null;
    }

    public void Open(int roleId)
    {
        Root.SetActive(true);
        if (playerModel != null)
        {
            Destroy(playerModel);
        }
        // Same model name as LoadPlayerModeCtrl.GetPlayer, e.g. role 2 gives RoleType_2.
        playerModel = HxSingleton<HxIO>.Ins.LoadNPC("RoleType_" + roleId);
        playerModel.transform.parent = playerRoot;
        playerModel.transform.localPosition = Vector3.zero;
        playerModel.transform.localRotation = Quaternion.identity;
        playerModel.transform.localScale = Vector3.one;
        playerModel.SetActive(true);
    }
}
