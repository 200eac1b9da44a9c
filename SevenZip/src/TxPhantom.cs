/*
 * Makes afterimages of a skinned character. Start finds the first SkinnedMeshRenderer in this
 * object or its children and keeps its main texture. MakePhantom spawns a Phantom copy, gives its
 * particle renderer that texture and a mesh baked from the current pose, and enables it once set
 * up.
 */
using System.Collections.Generic;
using UnityEngine;
public class TxPhantom : MonoBehaviour {
	public GameObject Phantom;
	public SkinnedMeshRenderer SMR;

	Mesh Shadow;
	
	public float Rate = 0.8f;
	
	Texture ShadowTex;
	
	public List<Mesh> PHANTOM = new List<Mesh>();
	
	void Start () {
		Active();
	}
	
	public void Active() {
		SMR = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		ShadowTex = SMR.sharedMaterial.mainTexture;
	}
	
	void MakePhantom() {
		GameObject tmp = Instantiate(Phantom) as GameObject;
		tmp.SetActive(false);
		tmp.transform.position = transform.position;
		tmp.transform.localRotation = transform.rotation;
		
		ParticleSystemRenderer psr = tmp.GetComponent<ParticleSystemRenderer>();
		// Writes to the shared material, so every renderer using that material gets this texture.
		psr.sharedMaterial.mainTexture = ShadowTex;
		this.Shadow = new Mesh();
		SMR.BakeMesh(this.Shadow);

		
		psr.mesh = this.Shadow;
		tmp.SetActive(true);
	}
	

	
	Ticker Timer   = new Ticker();
	
	void FixedUpdate () {
	}
}
