/*
 * Publishes itself as the static Instance at Awake, loads role models by index and hands out an
 * inspector-assigned pet root prefab.
 */
using UnityEngine;

public class LoadPlayerModeCtrl : MonoBehaviour
{

    public static LoadPlayerModeCtrl Instance;
    public string roleTypePath;

    public GameObject prefab_PetRoot;

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetPlayer(int index)
    {
        // For example, index 3 loads "RoleType_3".
        string fileName = "RoleType_" + index;
        GameObject roleObj = HxSingleton<HxIO>.Ins.LoadNPC(fileName);
        roleObj.transform.eulerAngles = Vector3.zero;

        return roleObj;
    }

    public GameObject GetPetRoot()
    {
        return prefab_PetRoot;
    }
}
