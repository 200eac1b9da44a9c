/*
 * Spawns six city NPC models in a coroutine started at Awake, one per frame. Each is parented to
 * the slot in npcPosTrs with the same index, so that array needs at least six entries.
 */
using UnityEngine;
using System.Collections;

public class LoadCityNPCManager : MonoBehaviour {

    public Transform[] npcPosTrs;
    private string[] npcNames = new string[] { "Npc_05", "Npc_06", "Npc_07", "Npc_08", "Npc_09", "Npc_10" };
    private GameObject[] objs = new GameObject[6];

    void Awake()
    {
        StartCoroutine(InitNPCS());
    }

	void Update () {
	
	}

    private IEnumerator InitNPCS() 
    {
        for (int i = 0; i < npcNames.Length; i++ )
        {
            // Slots already filled in objs are skipped, so no NPC is loaded twice.
            GameObject obj = objs[i];
            if (obj == null)
            {
                obj = HxSingleton<HxIO>.Ins.LoadNPC(npcNames[i]);
                obj.transform.parent = npcPosTrs[i].transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.eulerAngles = new Vector3(0, 180f, 0);
                // Only direct children move to layer 15; deeper descendants keep their layer.
                foreach (Transform tr in obj.transform)
                {
                    tr.gameObject.layer = 15;
                }
                obj.SetActive(true);
                objs[i] = obj;
                yield return 1;
            }
        }
        yield return 1;
    }
}
