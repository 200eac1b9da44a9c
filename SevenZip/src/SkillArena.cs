/*
 * Drives the skill-scene camera. Each mode method retargets and retunes the SmoothFollow and
 * SmoothLookAt components, and Update jitters the camera while shake is set.
 * LookAtMonsterFromSelf, LookAtTarget and NearAttack use the objPrefab clone that
 * StartLookAtTarget parents under the acting object. ArenaAppear and ArenaDisAppear switch the
 * arena and its camera object together.
 */
using UnityEngine;

public class SkillArena : HxSingleMono<SkillArena>
{
    public Camera SkillCamera;
    public SmoothFollow follow;
    public SmoothLookAt lookAt;
    public GameObject camObj;
    public GameObject selfCenter;
    public GameObject monsterCenter;
    public GameObject monsterPos;
    public GameObject monsterLocatation;
    public GameObject mainObj;
    public GameObject objPrefab;
    public GameObject lookAtObj;
    public GameObject lookAtMonsterObj;
    public GameObject lookAtMonsterObjFar;
    public GameObject arena;
    public GameObject startPos;
    public GameObject attackPos;
    public bool shake;
    public float val = 5f;

    public bool ifUse = true;
    private GameObject anchorPrefab;
    public void StartLookAtTarget(GameObject obj)
    {
        // val is reset so the shake started below moves by 3 each step.
        val = 3;
        camObj.transform.position = startPos.transform.position;
        mainObj = obj;
        // The clone replaces the objPrefab field; the original prefab is kept in anchorPrefab and
        // each call clones that prefab, after destroying the previous copy.
        if (anchorPrefab == null) anchorPrefab = objPrefab;
        if (objPrefab != null && objPrefab != anchorPrefab) Destroy(objPrefab);
        objPrefab = Instantiate(anchorPrefab) as GameObject;
        objPrefab.transform.parent = mainObj.transform;
        objPrefab.transform.localRotation = Quaternion.identity;
        // The clone sits 7 units above the actor, with its local rotation reset and then turned
        // 200 degrees about Y; follow then tracks it.
        objPrefab.transform.localPosition = new Vector3(0, 7, 0);
        objPrefab.transform.Rotate(0, 200, 0);
        follow.target = objPrefab.transform;
        follow.height = 3f;
        follow.distance = 20f;
        follow.startDis = 5f;
        follow.rotationDamping = 3;
        follow.heightDamping = 2;
        // This shake has no timer; it lasts until a mode method or ShakeStop clears it.
        shake = true;
    }

    public void SetToAnchor(Vector3 Pos)
    {
        transform.position = Pos;
    }


    public void LookAtSelfTeamFromMonster()
    {
        follow.target = monsterPos.transform;
        follow.distance = 25f;
        follow.height = 5f;
        follow.startDis = 6;
        shake = false;
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// Moves the existing clone rather than retargeting follow, so follow keeps tracking it from
    /// the new place, 8 up and turned -8 degrees.
    /// </summary>
    public void LookAtMonsterFromSelf()
    {
        objPrefab.transform.localPosition = new Vector3(0, 8, 0);
        objPrefab.transform.localRotation = Quaternion.identity;
        objPrefab.transform.Rotate(0, -8, 0);
        follow.distance = 15;
        follow.height = 4;
        follow.rotationDamping = 10;
        shake = false;
    }

	/// <summary>
	/// Follow is detached first so it stops moving the camera. The camera is placed at lookAtObj,
	/// and lookAt then turns it toward the clone.
	/// </summary>
	public void LookAtTarget()
	{
        Debug.Log("Look At");
		follow.target = null;
        camObj.transform.position = lookAtObj.transform.position;
		lookAt.target = objPrefab.transform;
        shake = false;
	}

    public void StopLookAtTarget()
    {
        lookAt.target = null;
        shake = false;
        follow.target = null;
    }

    public void LookAtMonster()
    {
        lookAt.target = null;
        follow.target = lookAtMonsterObj.transform;
        follow.distance = 20;
        follow.height = 3;
        shake = false;
        lookAt.target = null;
    }

    public void LookAtMonsterFar()
    {
        lookAt.target = null;
        follow.target = lookAtMonsterObj.transform;
        follow.distance = 4;
        follow.height = 2;
        shake = false;
        follow.heightDamping = 20;
        follow.rotationDamping = 5;
    }

    /// <summary>
    /// Follows the clone at distance 12 with the same damping as LookAtMonsterFar; height keeps
    /// whatever value the previous mode set.
    /// </summary>
    public void NearAttack()
    {
        Debug.Log("Fuck Rowan!!!!!!!!!!!!!!!!!!!!!!!");
        shake = false;
        lookAt.target = null;
        follow.target = objPrefab.transform;
        follow.distance = 12;
        follow.Rotate = 0;
        follow.heightDamping = 20;
        follow.rotationDamping = 5;
    }

    public void ArenaAppear()
    {
        arena.SetActive(true);
        camObj.SetActive(true);
    }

    public void ArenaDisAppear()
    {
        arena.SetActive(false);
        camObj.SetActive(false);
    }

    /// <summary>
    /// Each frame with shake set, val flips sign and the camera moves by (val, val, val). Starting
    /// from val 3, the first frame moves it by -3 on each axis and the next frame moves it back, so
    /// it flickers between two points.
    /// </summary>
    void Update()
    {
        if(shake == true)
        {
            val = val * -1;
            camObj.transform.localPosition = camObj.transform.localPosition + new Vector3(val, val, val);
        }
    }

    /// <summary>
    /// Invoke calls ShakeStop by name after 0.3 seconds; a mode method called in between can clear
    /// shake sooner.
    /// </summary>
    public void ShakeCamera()
    {
        shake = true;
        Invoke("ShakeStop", 0.3f);
    }

    public void ShakeStop()
    {
        shake = false;
    }
}
