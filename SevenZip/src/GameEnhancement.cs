/*
 * Lazily created singleton component holding card, card-id, experience and money values for an
 * enhancement. The first access to Instance creates a new GameObject named "GameEnhancement" with
 * this component attached. If that object is destroyed, Unity's overloaded null check makes the
 * next access create a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEnhancement : MonoBehaviour 
{
    private static GameEnhancement instance;

    //添加
    public int card;
    public List<int> cardIds;
    public int addExp;
    public int money;

    public static GameEnhancement Instance
    {
        get
        {
            if(instance == null)
                instance = new GameObject("GameEnhancement").AddComponent<GameEnhancement>();
            return instance;
        }
    }
}
