using UnityEngine;

/// <summary>
/// Tutorial pages of a guided battle, shown one at a time: each Next hides the page on screen and
/// shows the following one; after the last page nothing is shown.
/// </summary>
public class GuideSystem : HxSingleMono<GuideSystem>
{
    public GameObject[] Steps;

    private int current = -1;

    public void Next()
    {
        if (current >= 0 && current < Steps.Length)
        {
            Steps[current].SetActive(false);
        }
        current++;
        if (current < Steps.Length)
        {
            Steps[current].SetActive(true);
        }
    }
}
