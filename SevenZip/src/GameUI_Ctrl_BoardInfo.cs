/*
 * Init copies title and info into their labels and wraps the title in an NGUI color tag closed by
 * "[-]".
 */
using UnityEngine;

public class GameUI_Ctrl_BoardInfo : MonoBehaviour
{
   public string title;
   public string info;
   public UILabel titleLabel;
   public UILabel infoLabel;


   public void Init()
   {
        titleLabel.text = "[f7e800]" + title.ToString() + "[-]";
        infoLabel.text = info.ToString();
   }

}
