/*
 * Stores the role name, sex and id passed to SaveRoleInfo, so that call must come before
 * SetNickName. SetNickName sends them through LoginCtrl. On the success callback it saves the name
 * for the "T1001" guidance step and destroys itself. Start runs step.DoBeforeEntering.
 */
using UnityEngine;
public class GameUI_GameChooseRole : MonoBehaviour
{
    public static GameUI_GameChooseRole Ins;
    public CreatRoleStep4 step;

    /// <summary>
    /// 角色名字
    /// </summary>
    private string roleName;
    /// <summary>
    /// 是否是男孩,1-男孩，0-女孩
    /// </summary>
    private int roleSex;
    private int roleId;

	void Awake () {
        Ins = this;
	}

    void Start()
    {
        step.DoBeforeEntering();
    }

	public void SetNickName()
	{
		// The subscription is made before the request and removed by the handler itself, so it
		// fires once.
		LoginCtrl.setNameAgainOKCallback += SetNameAgainOKCallback;
		LoginCtrl.SetPlayerNameAgain(roleName, roleSex, roleId);
	}

	private void SetNameAgainOKCallback()
	{
		LoginCtrl.setNameAgainOKCallback -= SetNameAgainOKCallback;
        PELTERIA_Helper.SaveNoobGuidanceName(roleName, "T1001");
        Destroy(gameObject);    
	}
    
    public void SaveRoleInfo(string palyerName, int sex, int roleid)
    {
        roleName = palyerName;
        roleSex = sex;
        roleId = roleid;
    }
}
