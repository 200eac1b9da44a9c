/*
 * Drives one draggable slot of the team-change view for the team position in index. Awake stores
 * the slot's home position. Init fills the stat labels and attaches the pet model, or locks the
 * slot if it is empty. OnDrag moves the slot under the pointer using a raycast from the UI camera,
 * and OnPress on release passes index to teamChange.CheckPosition. A slot without a model ignores
 * both drag and press.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamChangePet : MonoBehaviour {

    public int index;
    public GameObject petModel;
    public Vector3 basePosition;
    public Vector3 posOff = Vector3.zero;
    /// <summary>
    /// Set in Awake from the scene layout before any drag happens; the team-change manager snaps
    /// the slot back to it.
    /// </summary>
    public Vector3 startPosition;
    public GameUI_TeamChange teamChange;
    public bool beLock = false;
    public GameObject lockGameobject;
    public GameObject info;
    public UILabel attVal;
    public UILabel defVal;
    public UILabel hpVal;

    /// <summary>
    /// Only drops references; nothing is destroyed here.
    /// </summary>
    public void Clear()
    {
        petModel = null;
        lockGameobject = null;
        info = null;
        attVal = null;
        defVal = null;
        hpVal = null;
    }
    
	// Use this for initialization
    void Awake()
    {
        startPosition = this.transform.localPosition;
    }

    public void InitData()
    {
        
    }

    public void Init()
    {
        GameCardCtrl card = GameTeam.Instance.teams[index].card;
        if (petModel != null)
        {
            // Unity destroys the object at the end of the frame. After that, petModel compares
            // equal to null, so OnDrag and OnPress stay inactive on a slot that is now empty.
            Object.Destroy(petModel);
        }
        if (card != null)
        {
            card.InitFightData();
            attVal.text = card.CardAttackVal.ToString();
            defVal.text = card.CardDefVal.ToString();
            hpVal.text = card.CardHPVal.ToString();

            LoadPetOKCallBack(HxSingleton<HxIO>.Ins.LoadPet(card.data.model), card.data.model);
            beLock = false;
            lockGameobject.SetActive(false);

            

        }
        else
        {
            // CheckPosition never picks a locked slot as a drop target.
            beLock = true;
            info.SetActive(false);
            lockGameobject.SetActive(true);
        }
    }

    private void LoadPetOKCallBack(GameObject _obj, string model)
    {
        // The loaded object is attached only if the team card at index still uses this model name.
        if (model.Equals(GameTeam.Instance.teams[index].card.data.model))
        {
            petModel = _obj;
            Transform[] objs = petModel.GetComponentsInChildren<Transform>();
            foreach (Transform t in objs)
            {
                t.gameObject.layer = 25;
            }
            petModel.transform.parent = this.gameObject.transform;
            petModel.transform.localPosition = Vector3.zero;
            petModel.transform.localRotation = Quaternion.identity;
            petModel.transform.localScale = new Vector3(1, 1, 1);
            info.SetActive(true);
            // Parenting info under the model makes the stat panel move with the model when models
            // swap slots.
            info.transform.parent = petModel.transform;
        }
    }

    void OnDrag(Vector2 val)
    {
        if (petModel == null)
        {
            return;
        }
        Ray ray = GameUI_MainManager.uiManager.uiCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            GameObject obj = hit.collider.gameObject;
            // posOff is the pointer's offset from the slot at the first drag event, and each event
            // moves the slot by the current offset minus posOff. Example: a first hit at (2,1)
            // gives posOff (2,1) and no move; a later hit at (5,1) moves the slot by (3,0).
            Vector3 offset = hit.point  - basePosition;
            offset.z = 0;
            if (posOff == Vector3.zero)
            {
                posOff = offset;
                posOff.z = 0;
            }
            this.gameObject.transform.position += offset;
            this.gameObject.transform.position -= posOff;
            basePosition = this.gameObject.transform.position;
        }
    }

    void OnPress(bool val)
    {
        if (petModel == null)
        {
            return;
        }
        if (val)
        {
            posOff = Vector3.zero;
            basePosition = this.gameObject.transform.position;
        }
        else
        {
            teamChange.CheckPosition(index);
        }
    }
}
