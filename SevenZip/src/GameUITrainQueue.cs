/*
 * Drives one training-queue slot: ChangeWord sets the label text for each of four
 * EducateQueueState values, and any other value leaves the text as it was. OpenSprite and
 * CloseSprite toggle the slot's sprite.
 */
using UnityEngine;

public class GameUITrainQueue : MonoBehaviour
{
    public UILabel word;
    public UISprite sprite;

    public void OpenSprite()
    {
        sprite.enabled = true;
    }
    public void CloseSprite()
    {
        sprite.enabled = false;
    }

    public void ChangeWord(EducateQueueState state)
    {
        switch (state)
        {

            case EducateQueueState.INEDUCATE:
                word.text = "训练中";
                break;
            case EducateQueueState.OUTEDUCATE:
                word.text = "待派遣";
                break;
            case EducateQueueState.CANOPEN:
                word.text = "可开启";
                break;
            case EducateQueueState.CLOSE:
                word.text = "关闭";
                break;
        }
    }

   
}
