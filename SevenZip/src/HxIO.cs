/*
 * Loads game textures and prefabs by name, building each path from Root plus a category folder and
 * trying Resources.Load first. Several texture loaders then ask
 * AssetBundleTools.GetTextureFormAssetBundle with a category string, and most fall back to a
 * placeholder asset named "NONE" in the same folder. Found textures go into the shared ICON cache
 * and prefabs into PrefabGo, mostly under the bare name the caller passed, so two loaders given
 * the same name read each other's entries. Pet, master and catcher models may come from asset
 * bundle files under AssetBundleTools.GetModelSavePath() and are returned as fresh instances, and
 * IsEmergency swaps those results for placeholders.
 */
using UnityEngine;

public class HxIO : HxSingleton<HxIO>
{
    /// <summary>
    /// Backing field for IsEmergency; when true, LoadPetIcon and LoadPet ignore the requested name,
    /// and LoadMaster and LoadCatcher may swap in their placeholders.
    /// </summary>
    private bool NONE = false;
    /// <summary>
    /// Backing field for IsSBDragon; no method in this class reads it.
    /// </summary>
    private bool SBDragon = false;
    public bool IsEmergency
    {
        get
        {
            return NONE;
        }
        set
        {
            NONE = value;
        }
    }
    public bool IsSBDragon
    {
        get
        {
            return SBDragon;
        }
        set
        {
            SBDragon = value;
        }
    }
    /// <summary>
    /// Prefix for most paths here, e.g. with the defaults LoadGem("x") loads "Belvano/Gem/x". The
    /// fields and methods that spell out "Belvano/" themselves do not follow a change to Root.
    /// </summary>
    public string Root = "Belvano/";
    public string GemRoot = "Gem/";
    public string TextureRoot = "Texture/";
    public string MapRoot = "Map/";


    private string SkillICONPath = "Belvano/Texture/Skill/";
    /// <summary>
    /// Texture cache used by LoadItem, LoadOther, LoadStone, LoadPropertyIcon, LoadPhoto,
    /// LoadLeeTexture, LoadMedal, LoadFunIcon, LoadEquip and LoadAttributeIcon; a null lookup
    /// counts as a miss. Only LoadEquip ("Equip/") and LoadAttributeIcon ("Att_") prefix their
    /// keys, so the same name loaded as an item and as a stone returns whichever was cached first.
    /// </summary>
    public HxQueue<Texture> ICON = new HxQueue<Texture>();
    private string QualityIconPath = "Belvano/Texture/PropertyIcon/";
    private string SkillNamePath = "Belvano/Texture/SkillName/";
    private string ItemPath = "Item/";
    private string EquipPath = "Equip/";
    private string OtherPath = "Other/";
    private string StonePath = "Stone/";
    private string PropertyIconPath = "PropertyIcon/";
    private string PhotoPath = "Photo/";
    private string PreciousStone = "Belvano/Texture/PreciousStone/";

    /// <summary>
    /// Prefab cache shared by LoadMap, LoadNPC, LoadLandFrame, LoadFootGo and LoadObject under bare
    /// names; it holds the loaded originals, and all of these except LoadMap hand out clones.
    /// </summary>
    public HxQueue<GameObject> PrefabGo = new HxQueue<GameObject>();
    private string NPCPath = "Monster/NPC/";
    private string LandFramePath = "Frame/";
    private string ENFootGoPath = "FootGo/";
    private string otherObjPath = "OtherObject/";
    private string loadSceneTx = "LoadScene/";
    private string AttributeAddTx = "Attribute/";
    private string PetIconPath = "Belvano/Texture/PetIcon/";
    private string SkillStart = "Belvano/SkillStart/";
    private string SkillReady = "Belvano/SkillReady/";
    private string NONEPath = "Belvano/Monster/NONE/";

    public GameObject LoadGem(string ResName)
    {
        // No cache and no placeholder: a missing gem gives null.
        GameObject tGo = (GameObject)Resources.Load(Root + GemRoot + ResName);
        return tGo;
    }
    public Texture LoadSkill(string ResName)
    {
        // Order is Resources, then the "Skill" bundle, then the "NONE" placeholder; nothing is
        // cached, so every call loads again.
        Object tObj = Resources.Load(SkillICONPath + ResName);
        if (tObj == null)
        {
            Texture texture = AssetBundleTools.GetTextureFormAssetBundle(ResName, "Skill");
            if (texture != null)
            {
                return texture;
            }
            tObj = Resources.Load(SkillICONPath + "NONE");
        }
        return HandleTex((Texture)tObj);
    }

    /// <summary>
    /// 加载副将品质底框资源
    /// </summary>
    public Texture LoadQualityIcon(string ResName)
    {
        // Unlike LoadSkill there is no bundle step; a missing name goes straight to the
        // placeholder.
        Object tObj = Resources.Load(QualityIconPath + ResName);
        if (tObj == null)
        {
            tObj = Resources.Load(QualityIconPath + "NONE");
        }
        return (Texture)tObj;
    }
    public Texture LoadSkillName(string ResName)
    {
        Object tObj = Resources.Load(SkillNamePath + ResName);
        if (tObj == null)
        {
            Texture texture = AssetBundleTools.GetTextureFormAssetBundle(ResName, "SkillName");
            if (texture != null)
            {
                return texture;
            }
            tObj = Resources.Load(SkillNamePath + "NONE");
        }
        return HandleTex((Texture)tObj);
    }
    public Texture LoadItem(string ResName)
    {
        // Items are cached under the bare name, shared with the other ICON loaders.
        Texture tex = ICON[ResName];
        if (tex == null)
        {
            tex = (Texture)Resources.Load(Root + TextureRoot + ItemPath + ResName);
            if (tex == null)
            {
                // Only a Resources hit is cached (the else branch); a bundle texture or the
                // placeholder is fetched again on every call.
                tex = AssetBundleTools.GetTextureFormAssetBundle(ResName, "Item");
                if (tex == null)
                {
                    tex = (Texture)Resources.Load(Root + TextureRoot + ItemPath + "NONE");
                }
            }
            else
            {
                ICON.Add(ResName, tex);
            }
        }
        
        return HandleTex(tex);
    }
    public Texture LoadEquip(string ResName)
    {
        // The "Equip/" prefix keeps equipment apart from items, e.g. "Equip/sword" here versus
        // "sword" in LoadItem; UnLoadICON needs the same prefixed key.
        Texture tex = ICON[EquipPath + ResName];
        if (tex == null)
        {
            tex = (Texture)Resources.Load(Root + TextureRoot + EquipPath + ResName);
            if (tex == null)
            {
                tex = AssetBundleTools.GetTextureFormAssetBundle(ResName, "Equip");
                if (tex == null)
                {
                    tex = (Texture)Resources.Load(Root + TextureRoot + EquipPath + "NONE");
                }
            }
            else
            {
                ICON.Add(EquipPath + ResName, tex);
            }
        }
        
        return HandleTex(tex);
    }
    public Texture LoadOther(string ResName)
    {
        Texture tex = ICON[ResName];
        if (tex == null)
        {
            // No bundle step; the placeholder is returned but not cached.
            tex = (Texture)Resources.Load(Root + TextureRoot + OtherPath + ResName);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + OtherPath + "NONE");
            }
            else
            {
                ICON.Add(ResName, tex);
            }
        }
        
        return tex;
    }
    public Texture LoadStone(string ResName)
    {
        Texture tex = ICON[ResName];
        if (tex == null)
        {
            // Same pattern as LoadOther, in the "Stone/" folder.
            tex = (Texture)Resources.Load(Root + TextureRoot + StonePath + ResName);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + StonePath + "NONE");
            }
            else
            {
                ICON.Add(ResName, tex);
            }
        }
        
        return tex;
    }
    /// <summary>
    /// 加载属性档
    /// </summary>
    public Texture LoadPropertyIcon(string ResName)
    {
        Texture tex = ICON[ResName];
        if (tex == null)
        {
            // Same pattern as LoadOther, in the "PropertyIcon/" folder.
            tex = (Texture)Resources.Load(Root + TextureRoot + PropertyIconPath + ResName);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + PropertyIconPath + "NONE");
            }
            else
            {
                ICON.Add(ResName, tex);
            }
        }

        return tex;
    }
    public Texture LoadPhoto(string ResName)
    {
        // When PELTERIA_Helper.GetKeyLock() is false the cache is skipped and only the placeholder
        // is returned.
        if (PELTERIA_Helper.GetKeyLock())
        {
            // The lookup uses the name as passed, but the add below uses the renamed one, so "5"
            // is stored as "Npc_19" and a later "5" call misses and loads from Resources again.
            Texture tex = ICON[ResName];
            if (tex == null)
            {
                // Two names are redirected to other photo assets: "5" to "Npc_19" and "6" to
                // "Npc_17".
                if (ResName.Equals("5"))
                {
                    ResName = "Npc_19";
                }
                else if (ResName.Equals("6"))
                {
                    ResName = "Npc_17";
                }

                tex = (Texture)Resources.Load(Root + TextureRoot + PhotoPath + ResName);
                Debug.Log("Root is: " + Root + TextureRoot + PhotoPath + ResName);
                if (tex == null)
                {
                    // Only a Resources hit is cached; bundle results and the placeholder are
                    // loaded again on each call.
                    tex = AssetBundleTools.GetTextureFormAssetBundle(ResName, "Photo");
                    if (tex == null)
                    {
                        tex = (Texture)Resources.Load(Root + TextureRoot + PhotoPath + "NONE");
                    }
                }
                else
                {
                    ICON.Add(ResName, tex);
                }
            }
            return HandleTex(tex);
        }
        return (Texture)Resources.Load(Root + TextureRoot + PhotoPath + "None");
    }

    public Texture LoadPreciousStone(string ResName)
    {
        // Same order as LoadSkill, in the PreciousStone folder with the "PreciousStone" bundle
        // category, and uncached.
        Object tObj = Resources.Load(PreciousStone + ResName);
        if (tObj == null)
        {
            Texture texture = AssetBundleTools.GetTextureFormAssetBundle(ResName, "PreciousStone");
            if (texture != null)
            {
                return texture;
            }
            tObj = Resources.Load(PreciousStone + "NONE");
        }
        return HandleTex((Texture)tObj);
    }
    public void UnLoadAllICON(string ResName)
    {
        // Empties the whole texture cache, so every ICON-based loader goes back to Resources on
        // its next call.
        ICON.Clear();
    }
    public void UnLoadICON(string ResName)
    {
        // Drops one entry; the key must match how it was stored, e.g. "Equip/" + name for
        // equipment or "Att_" + name for attributes.
        ICON.Remove(ResName);
    }
    public Texture LoadLeeTexture(string path,string ResName)
    {
        // path is a folder under Root + TextureRoot, e.g. "Hero/" gives
        // "Belvano/Texture/Hero/<ResName>"; the cache key is ResName alone, so one name in two
        // folders shares a single entry.
        Texture tex = ICON[ResName];
        if (tex == null)
        {
            tex = (Texture)Resources.Load(Root + TextureRoot + path + ResName);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + path + "NONE");
            }
            else
            {
                ICON.Add(ResName, tex);
            }
        }

        return tex;
    }


    public Texture LoadMedal(string id, bool isBlack)
    {
        string path = "Medal/";
        if (isBlack)
        {
            // The dark variant is a separate asset and cache entry, e.g. id "12" becomes "12_b"
            // for the key, the Resources name and the bundle name.
            id += "_b";
        }
        Texture tex = ICON[id];
        if (tex == null)
        {
            tex = (Texture)(Resources.Load(Root + TextureRoot + path + id));
            if (tex == null)
            {
                tex = AssetBundleTools.GetTextureFormAssetBundle(id, "Medal");
            }
            // Checked apart from the Resources miss so that a bundle hit also reaches the else
            // branch and is cached; only the placeholder stays uncached.
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + path + "NONE");
            }
            else
            {
                ICON.Add(id, tex);
            }
        }
        return HandleTex(tex);
    }


    public Texture LoadFunIcon(string iconId)
    {
        string path = "LevelUpFun/";

        Texture tex = ICON[iconId];
        if(tex==null)
        {
            // Same pattern as LoadOther, in the "LevelUpFun/" folder.
            tex = (Texture)Resources.Load(Root + TextureRoot + path + iconId);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + path + "NONE");
            }
            else
            {
                ICON.Add(iconId, tex);
            }
        }
        return tex;
    }


    private Texture HandleTex(Texture tempTd)
    {
        return tempTd;
    }
    public GameObject LoadMap(string ResName)
    {
        // Returns the cached prefab itself rather than a clone; a missing map gives null and is
        // not cached.
        GameObject tempGo = PrefabGo[ResName];
        if (tempGo == null)
        {
            tempGo = (GameObject)Resources.Load(Root + MapRoot + ResName);
            if (tempGo != null)
            {
                PrefabGo.Add(ResName, tempGo);
            }
        }
        return tempGo;
    }
    public GameObject LoadNPC(string ResName)
    {
        GameObject tempGo = PrefabGo[ResName];

        if (tempGo == null)
        {
            tempGo = (GameObject)Resources.Load(Root + NPCPath + ResName);
            if (tempGo == null)
            {
                // e.g. ResName "Boss" opens GetModelSavePath() + "NPC.Boss.assetbundle". A bundle
                // hit is instantiated and returned at once without caching, so each such call
                // reopens the file.
                string path = AssetBundleTools.GetModelSavePath() + "NPC." + ResName + ".assetbundle";
                AssetBundle bundle = AssetBundle.CreateFromFile(path);
                if (bundle != null)
                {
                    GameObject maps = Object.Instantiate(bundle.mainAsset) as GameObject;
                    // Unload(false) frees the bundle file but keeps its loaded assets, so the new
                    // instance keeps its meshes and textures.
                    bundle.Unload(false);
                    return maps;
                }
            }
            if (tempGo == null)
            {
                tempGo = (GameObject)Resources.Load(Root + NPCPath + "NONE");
            }
            // The placeholder is cached under the requested name, so later calls for that name
            // skip both the Resources and the bundle lookups.
            PrefabGo.Add(ResName, tempGo);
        }
        // Callers always get a clone; the cached original stays untouched.
        tempGo = (GameObject)Object.Instantiate(tempGo);
        return tempGo;
    }
    public GameObject LoadLandFrame(string ResName)
    {
        GameObject tempGo = PrefabGo[ResName];
        if (tempGo == null)
        {
            tempGo = (GameObject)Resources.Load(Root + MapRoot + LandFramePath + ResName);
            if (tempGo == null)
            {
                // A missing frame falls back to "Frame_CJ1001", which is then cached under the
                // requested name.
                tempGo = (GameObject)Resources.Load(Root + MapRoot + LandFramePath + "Frame_CJ1001");
            }
            PrefabGo.Add(ResName, tempGo);
        }
        tempGo = (GameObject)Object.Instantiate(tempGo);
        return tempGo;
    }
    public GameObject LoadFootGo(string ResName)
    {
        GameObject tempGo = PrefabGo[ResName];
        if (tempGo == null)
        {
            // Same pattern as LoadLandFrame, in the "FootGo/" folder with a "NONE" fallback.
            tempGo = (GameObject)Resources.Load(Root + ENFootGoPath + ResName);
            if (tempGo == null)
            {
                tempGo = (GameObject)Resources.Load(Root + ENFootGoPath + "NONE");
            }
            PrefabGo.Add(ResName, tempGo);
        }
        tempGo = (GameObject)Object.Instantiate(tempGo);
        return tempGo;
    }
    public GameObject LoadObject(string objName)
    {
        GameObject tempGo = PrefabGo[objName];
        if (tempGo == null)
        {

            tempGo = (GameObject)Resources.Load(Root + otherObjPath + objName);
            // A missing object is not cached and null is returned.
            if (tempGo == null)
            {
                return null;
            }
            PrefabGo.Add(objName, tempGo);
        }
        tempGo = (GameObject)Object.Instantiate(tempGo);
        return tempGo;

    }
    public Texture LoadSceneTx(string txName)
    {
        // Not cached; the fallback after the "LoadScene" bundle is "Load_1".
        Texture tex = (Texture)Resources.Load(Root + TextureRoot + loadSceneTx + txName);
        if (tex == null)
        {
            tex = AssetBundleTools.GetTextureFormAssetBundle(txName, "LoadScene");
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + loadSceneTx + "Load_1");
            }
        }
        return HandleTex(tex);
    }
    public Texture LoadAttributeIcon(AttributeAddType type)
    {
        // e.g. a member named X gives the cache key "Att_X".
        string str = "Att_" + type.ToString();
        // NONE uses the cache key "NULL", while the Resources path below uses the enum name
        // itself and not the "Att_" key.
        if (type == AttributeAddType.NONE)
            str = "NULL";

        Texture tex = ICON[str];
        if (tex == null)
        {
            tex = (Texture)Resources.Load(Root + TextureRoot + AttributeAddTx + type);
            if (tex == null)
            {
                tex = (Texture)Resources.Load(Root + TextureRoot + AttributeAddTx + "NONE");
            }
            else
            {
                ICON.Add(str, tex);
            }
        }

        return tex;
    }
    public Texture LoadPetIcon(string ResName)
    {
        Object tObj = null;
        // The requested name is ignored and the "NONE" pet icon is loaded from Resources or,
        // failing that, from the "PetIcon" bundle.
        if (IsEmergency)
        {
            tObj = Resources.Load(PetIconPath + "NONE");
            if (tObj == null)
            {
                tObj = AssetBundleTools.GetTextureFormAssetBundle("NONE", "PetIcon");
            }
            return HandleTex((Texture)tObj);
        }

        // Normal order is Resources, then the "PetIcon" bundle, then the placeholder; nothing is
        // cached.
        tObj = Resources.Load(PetIconPath + ResName);
        if (tObj == null)
        {
            tObj = AssetBundleTools.GetTextureFormAssetBundle(ResName, "PetIcon");
            if (tObj == null)
            {
                tObj = Resources.Load(PetIconPath + "NONE");
                Debug.Log("icon is null");
            }
        }
        return HandleTex((Texture)tObj);
    }
    //加载活动背景
    public Texture LoadActivityBg(string ResName)
    {
        Object tObj = null;
        // No bundle step and no cache; the fallback is "SingleBg0".
        tObj = Resources.Load("Belvano/Texture/Activity/" + ResName);
        if (tObj == null)
        {
            tObj = Resources.Load("Belvano/Texture/Activity/SingleBg0");
            Debug.Log("icon is null");
        }
        return HandleTex((Texture)tObj);
    }

    public GameObject LoadSkillStart(string objName)
    {
        // No placeholder here: the asset must exist, since Object.Instantiate rejects a null
        // original.
        Object tObj = Resources.Load(SkillStart + objName);
        return (GameObject)Object.Instantiate(tObj);

    }
    public GameObject LoadSkillReady(string objName)
    {
        Object tObj = Resources.Load(SkillReady + objName);
        return (GameObject)Object.Instantiate(tObj);
    }
    public GameObject LoadPetShell(string objName)
    {
        string FramePath = "Belvano/Monster/Frame/";
        // Order is Resources, then GetModelSavePath() + "Frame.<name>.assetbundle", then a random
        // placeholder from SearchNONE.
        Object tObj = Resources.Load(FramePath + objName);
        if (tObj != null)
        {
            return (GameObject)Object.Instantiate(tObj);
        }
        else
        {
            string path = AssetBundleTools.GetModelSavePath() + "Frame." + objName + ".assetbundle";
            AssetBundle bundle = AssetBundle.CreateFromFile(path);
            if (bundle != null)
            {
                GameObject maps = Object.Instantiate(bundle.mainAsset) as GameObject;
                bundle.Unload(false);
                return maps;
            }
            else
            {
                Debug.Log(path);
                return (GameObject)Object.Instantiate(SearchNONE());
            }
        }
    }
    public GameObject LoadPet(string objName)
    {
        Object tObj = null;
        if (IsEmergency)
        {
            // In emergency mode objName is ignored and a random placeholder is cloned.
            tObj = SearchNONE();
            return (GameObject)Object.Instantiate(tObj);
        }
        string path = "Belvano/Monster/Model/";
        tObj = Resources.Load(path + objName);
        if (tObj == null)
        {
            // e.g. objName "P1" opens GetModelSavePath() + "Model.P1.assetbundle"; a hit is
            // instantiated and returned directly.
            string bundlePath = AssetBundleTools.GetModelSavePath() + "Model." + objName + ".assetbundle";
            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            if (bundle != null)
            {
                GameObject maps = Object.Instantiate(bundle.mainAsset) as GameObject;
                bundle.Unload(false);
                return maps;
            }
            else
            {
                tObj = SearchNONE();
            }
        }

        return (GameObject)Object.Instantiate(tObj);
    }

	public GameObject LoadMaster(string objName)
    {
        Object tObj = null;
        string path = "Belvano/Monster/NPC/";
        // Order is Resources, then GetModelSavePath() + "NPC.<name>.assetbundle", then
        // "Master_NONE".
        tObj = Resources.Load(path + objName);
        if (tObj == null)
        {
            string bundlePath = AssetBundleTools.GetModelSavePath() + "NPC." + objName + ".assetbundle";
			Debug.Log(bundlePath);
            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            if (bundle != null)
            {
                GameObject maps = Object.Instantiate(bundle.mainAsset) as GameObject;
                bundle.Unload(false);
                return maps;
            }
            else
            {
                tObj = SearchNONEMaster();
            }
        }
        // Reached only when the bundle branch did not return, so in emergency mode a Resources hit
        // is replaced by "Master_NONE" while a bundle hit still returns the real model.
        if (IsEmergency)
        {
            tObj = SearchNONEMaster();
        }
        return (GameObject)Object.Instantiate(tObj);
    }
    private Object SearchNONEMaster()
    {
        string path = "Belvano/Monster/NPC/";
        Object tObj = Resources.Load(path + "Master_NONE");
        return tObj;
    }

	public GameObject LoadCatcher(string objName)
    {
        Object tObj = null;
        string path = "Belvano/Monster/NPC/";
        // Same flow as LoadMaster, with "Catcher_NONE" as the placeholder.
        tObj = Resources.Load(path + objName);
        if (tObj == null)
        {
            string bundlePath = AssetBundleTools.GetModelSavePath() + "NPC." + objName + ".assetbundle";
			Debug.Log(bundlePath);
            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            if (bundle != null)
            {
                GameObject maps = Object.Instantiate(bundle.mainAsset) as GameObject;
                bundle.Unload(false);
                return maps;
            }
            else
            {
                tObj = SearchNONECatcher();
            }
        }
        if (IsEmergency)
        {
            tObj = SearchNONECatcher();
        }
        return (GameObject)Object.Instantiate(tObj);
    }
    private Object SearchNONECatcher()
    {
        string path = "Belvano/Monster/NPC/";
        Object tObj = Resources.Load(path + "Catcher_NONE");
        return tObj;
    }



    public Object SearchNONE()
    {
        // The integer overload excludes its upper bound, so r is 0 to 6; e.g. r = 3 tries
        // "Belvano/Monster/NONE/NONE3", then the bundle "NONE.NONE3.assetbundle".
        int r = Random.Range(0, 7);

        Object tObj = Resources.Load(NONEPath + "NONE" + r);
        if (tObj == null)
        {
            string bundlePath = AssetBundleTools.GetModelSavePath() + "NONE.NONE" + r + ".assetbundle";
            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            if (bundle != null)
            {
                // The main asset stays usable after Unload(false), so callers can still pass it to
                // Object.Instantiate.
                tObj = bundle.mainAsset;
                bundle.Unload(false);
            }
            else
            {
                // With neither source found, a new empty GameObject is created in the scene and
                // returned.
                return new GameObject();
            }
        }
        return tObj;
    }

    private string LandPath = "Belvano/Map/Model/";
    public GameObject LoadLand(string ResName)
    {
        // Not cached; a missing land falls back to "CJ1001", and the caller always gets a fresh
        // clone.
        Object tObj = Resources.Load(LandPath + ResName);
        if (tObj == null)
        {
            tObj = Resources.Load(LandPath + "CJ1001");
        }
        return (GameObject)Object.Instantiate(tObj);
    }

    /// <summary>
    /// 宠物模型临时存储地方
    /// </summary>
    public HxQueue<GameObject> PrefabPet = new HxQueue<GameObject>();
}
