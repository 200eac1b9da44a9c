using UnityEngine;

/// <summary>
/// Finds skill shows (sk prefabs) by name; null when there is none.
/// </summary>
public class SkillSystem : HxSingleton<SkillSystem>
{
    public string Path = "Hry/Skillsystem/Sk/";

    public GameObject SearchSxAbility(string name)
    {
        GameObject prefab = Resources.Load(Path + name) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        return Object.Instantiate(prefab) as GameObject;
    }
}
