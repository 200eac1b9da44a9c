using UnityEngine;

/// <summary>
/// The tutorial fight's hints: NextTutorial hides the hint shown and shows the next one.
/// </summary>
public class YoYo : HxSingleMono<YoYo>
{
    public GameObject[] Tutorial;
    private int Index = -1;

    public void NextTutorial()
    {
        if (Index >= 0 && Index < Tutorial.Length)
        {
            Tutorial[Index].SetActive(false);
        }
        Index++;
        if (Index < Tutorial.Length)
        {
            Tutorial[Index].SetActive(true);
        }
    }
}
