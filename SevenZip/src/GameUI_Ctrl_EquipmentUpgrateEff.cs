/*
 * Plays the refine result popup. On success it shows the success label and "+value"; on failure it
 * shows only the failure label. In both cases it restarts the fade and move tweens.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentUpgrateEff : MonoBehaviour {
	public TweenAlpha alpha;
	public TweenPosition position;

	public UILabel success;
	public UILabel failed;
    public UILabel val;

    public void Clear()
    {
        alpha = null;
        position = null;
        success = null;
        failed = null;
        val = null;
    }
    public void Init(bool _success,int _val)
    {
        if (_success)
        {
            success.enabled = true;
            failed.enabled = false;

            val.enabled = true;
            val.text = "+"+_val.ToString();
        }
        else
        {
            success.enabled = false;
            failed.enabled = true;
            val.enabled = false;
        }
        alpha.enabled = true;
        // Reset comes before Play so each call runs the tweens again from their start, even after
        // an earlier run has finished.
        alpha.Reset();
        alpha.Play(true);

        position.enabled = true;
        position.Reset();
        position.Play(true);
    }
}
