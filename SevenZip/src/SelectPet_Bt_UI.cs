using UnityEngine;

/// <summary>
/// One pet on the first pet choice screen: its id, its model (turned left or right by the rotate
/// buttons) and the highlight shown while it is the chosen one.
/// </summary>
public class SelectPet_Bt_UI : MonoBehaviour
{
    public string PetId;
    public Transform petModel;
    public GameObject selectedObj;
    public float rotateStep = 30f;
    public bool isSelect = false;

    void OnDestroy()
    {
        petModel = null;
        selectedObj = null;
    }

    public void OnSelected()
    {
        isSelect = true;
        selectedObj.SetActive(true);
    }

    public void OnUnSelect()
    {
        isSelect = false;
        selectedObj.SetActive(false);
    }

    public void RotationLeft()
    {
        petModel.Rotate(0f, rotateStep, 0f);
    }

    public void RotationRight()
    {
        petModel.Rotate(0f, -rotateStep, 0f);
    }
}
