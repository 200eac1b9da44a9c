/*
 * Loads a pet model by id, makes it the only "Monster"-tagged child of monsterTr and hands back
 * cameraTex. Awake stores this component in the static Instance, which stays null until Awake
 * runs.
 */
using UnityEngine;

public class GameMonoTools : MonoBehaviour
{
    public static GameMonoTools Instance;
    public Transform monsterTr;
    public Texture cameraTex;
    public ViewCamera myCamera;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void CreateAMonster(int index,string petId)
    {
        GameObject newMonster = HxSingleton<HxIO>.Ins.LoadPet(petId);

        myCamera.Offset = new Vector3(myCamera.Offset.x, myCamera.Offset.y, -25);
        // Runs before the new model is tagged, so the new model is never destroyed here. Destroy
        // takes effect at the end of the frame.
        foreach (Transform t in monsterTr.transform)
        {
            if (t.gameObject.tag.Equals("Monster"))
            {
                Destroy(t.gameObject);
            }
        }
        newMonster.tag = "Monster";
        newMonster.layer = 9;
        newMonster.transform.parent = monsterTr;
        newMonster.transform.localScale = new Vector3(1.00f, 1f, 1f);
        newMonster.transform.localPosition = new Vector3(0, 0, 0);
        newMonster.SetActive(true);
    }


    #region 

    public Texture GetPetModelTexture(int pos,string modelId)
    {
        CreateAMonster(pos, modelId);
        // Returns the field itself, the same object on every call.
        return cameraTex;
    }

    #endregion
}
