/*
 * Keeps prefabs registered through Save and hands out clones by name. A name that was never saved
 * falls back to what HxIO returns for "NONE", and that result is cloned as well.
 */
using UnityEngine;

public class ModxIO : HxSingleton<ModxIO>
{
	public HxQueue<GameObject> ModPrefab=new HxQueue<GameObject>();
	
	public GameObject LoadPet(string Name)
	{
		// Save must run for this name first; otherwise HxIO's "NONE" pet model is used.
		GameObject Pet=ModPrefab[Name];
		if(Pet==null)
		{
			Pet= HxSingleton<HxIO>.Ins.LoadPet("NONE");
		}
		
		Pet=(GameObject)Object.Instantiate(Pet);
		return Pet;
	}
	
	public GameObject LoadLand(string Name)
	{
		GameObject Pet=ModPrefab[Name];
		if(Pet==null)
		{
			// HxIO.LoadLand looks for "NONE" under its land folder and falls back to "CJ1001".
			Pet= HxSingleton<HxIO>.Ins.LoadLand("NONE");
		}
		
		Pet=(GameObject)Object.Instantiate(Pet);
		return Pet;
	}
	
	public void Save(string Name,GameObject Obj)
	{
		ModPrefab.Replace(Name,Obj);
	}
	
	
}
