/*
 * Animates trailing dots after the navigation hint text while the label is enabled.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 寻路提示文字
/// </summary>
public class NavLabelCtrl : MonoBehaviour
{
    private UILabel navLabel;

    private int count;
    private string content;
    private bool begin = false;

    void Awake()
    {
        navLabel = this.gameObject.GetComponent<UILabel>();

        navLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_360);
        content = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_360);
        content = content.Replace(".", string.Empty);
    }

    void OnEnable()
    {
        // Every period is stripped from the current text, including any inside the message itself.
        content = navLabel.text;
        content = content.Replace(".", string.Empty);
        begin = true;
        StartCoroutine("playNav");
    }

    void OnDisable()
    {
        // Clearing begin ends the loop on its next pass after the wait.
        begin = false;
    }

    IEnumerator playNav()
    {
        while (begin)
        {
            yield return new WaitForSeconds(0.5f);
            count++;
            content = content.Replace(".", string.Empty);
            // count cycles 1, 2, 3, 0 every half second, giving one, two, three and then no dots.
            if (count >= 4)
            {
                count = 0;
            }
            for (int i = 0; i < count; i++)
            {
                content += ".";
            }
            navLabel.text = content;
        }
    }
}
