/*
 * Loads gem prefabs through Resources: Make instantiates a copy of the prefab found under Path,
 * while Load returns the prefab asset found under GemPath without instantiating it.
 */
using UnityEngine;

// Stone 小怪用的寶石
public class GemManager : HxSingleton<GemManager>
{
    public HxQueue<GameObject> GEM = new HxQueue<GameObject>();
    public string Path = "Hry/Gem/Battle/";
    string GemPath = "Hry/Skillsystem/Tx/Gem/";
    public GameObject Make(string ResName)
    {
        GameObject m = Resources.Load(Path + ResName) as GameObject;
        return Object.Instantiate(m) as GameObject;
    }
    public GameObject Load(string ResName)
    {
        GameObject m = Resources.Load(GemPath + ResName) as GameObject;
        return m;
    }
}
