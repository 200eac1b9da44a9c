/*
 * Puts the pet model named by modelName under this object for the team at teamIndex. It keeps the
 * model's scale, moves it and its children to a fixed layer, and records it in the lineup screen's
 * petModels, replacing and destroying the model that was there.
 */
using UnityEngine;

public class TeamPetMaker : MonoBehaviour
{
    public int teamIndex;
    public string modelName = string.Empty;

    public void InitData()
    {
        // An empty modelName loads nothing.
        if (!this.modelName.Equals(string.Empty))
        {

            // The load returns at once, so the handler runs right away with the name that was
            // requested.
            this.LoadPetOKCallBack(
            HxSingleton<HxIO>.Ins.LoadPet(this.modelName),modelName);
        }
    }

    //加载3D完成
    private void LoadPetOKCallBack(GameObject _obj,string model)
    {
        // A model is kept only if its name still equals modelName, so a result for an older name
        // is ignored.
        if (model.Equals(this.modelName))
        {
            GameObject prefab = _obj;
            // Local scale is saved before parenting and restored afterwards, so the model keeps
            // its own scale under this object.
            Vector3 localPet = new Vector3(prefab.transform.localScale.x,prefab.transform.localScale.y,prefab.transform.localScale.z);
            prefab.transform.parent = this.gameObject.transform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = localPet;
            Transform[] _transform = prefab.GetComponentsInChildren<Transform>();
            foreach (Transform _t in _transform)
            {
                // Every child is put on layer 13, not only the root.
                _t.gameObject.layer = 13;
            }

            // With no lineup screen instance, the model stays under this object but is not
            // recorded anywhere.
            if (GameUI_GameZhengRong.Ins != null)
            {
                
                if (GameUI_GameZhengRong.Ins.petModels[teamIndex]!= null)
                {
                    // The model already in this team's slot is destroyed before the new one takes
                    // its place.
                    Object.Destroy(GameUI_GameZhengRong.Ins.petModels[teamIndex]);
                }
                GameUI_GameZhengRong.Ins.petModels[teamIndex] = prefab;
               

            }
        }
    }
}
