/*
 * Draws one milestone box on a points progress bar. Its sprite is "box{index}_0" while unclaimed
 * and "box{index}_1" once claimed, so index must be set before InitData runs. Clicking the box
 * opens the reward dialog for the stored JiFenBox. PetMapCtrl exposes the render texture of a
 * camera.
 */
using UnityEngine;

public class GameUI_Ctrl_ZhuanPanProgress : MonoBehaviour {

    public UISprite sprite_Icon;
    public UILabel label_Font;

    public int needScore;
    public eDailyQuestProgressType type;
    public string awardId = string.Empty;
    public int index;
    public bool isGot;
    private JiFenBox jifenBox;

    private bool isFirst = true;

    void OnDestroy()
    {
        sprite_Icon = null;
        label_Font = null;
    }

    public void InitData(JiFenBox box)
    {
        jifenBox = box;
        needScore = box.level;
        awardId = box.dropId;
        isGot = box.isReward;
        label_Font.text = needScore.ToString() + " Points";
        if (!isGot) {
            sprite_Icon.spriteName = string.Format("box{0}_0", index);
            sprite_Icon.MakePixelPerfect();
        }
        else
        {
            sprite_Icon.spriteName = string.Format("box{0}_1", index);
            sprite_Icon.MakePixelPerfect();
        }
        // Moves the box along its own x axis by 4.5 units per point only on the first call, so 100
        // points gives 450. The guard stops repeated calls from adding the offset again.
        if (isFirst)
        {
            transform.Translate(new Vector3(4.5f * needScore, 0, 0));
            isFirst = false;
        }
    }

    /// <summary>
    /// Switches to the opened sprite without changing the stored isGot flag.
    /// </summary>
    public void SetOpen()
    {
        sprite_Icon.spriteName = string.Format("box{0}_1", index);
        sprite_Icon.MakePixelPerfect();
    }
    public void ClickOpenAwardDialog()
    {
        GameUI_ZhuanPan.Ins.OpenBoxDialog(jifenBox);
    }

}

public class PetMapCtrl : MonoBehaviour {

    public Camera camera;
    public GameObject obj;

    public void SetObj()
    {
    }

    public RenderTexture GetTexture()
    {
        return camera.targetTexture;
    }
}
