/*
 * Replaces the MeshFilter's mesh with one triangle whose corners are the local positions of pdObj,
 * ptObj and mdObj, in that order, so it must run again whenever they move; pressing R rebuilds it.
 */
using UnityEngine;

public class GameUI_Ctrl_PotentialRender : MonoBehaviour {
	
	public MeshFilter filter;
	
	public GameObject pdObj;
	public GameObject ptObj;
	public GameObject mdObj;
	
	public void Clear() {
		filter 	= null;
		pdObj 	= null;
		ptObj 	= null;
		mdObj 	= null;
	}
	
	public void RenderPotential() {
		filter.mesh = new Mesh();
		
		filter.mesh.vertices = new Vector3[]{
			pdObj.transform.localPosition,
			ptObj.transform.localPosition,
			mdObj.transform.localPosition
		};
		
		filter.mesh.uv = new Vector2[]{
			new Vector2(0,0),
			new Vector2(0,1),
			new Vector2(1,1),
		};
		
		filter.mesh.triangles = new int[]{
			0,1,2
		};
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.R)) {
			RenderPotential();
		}
	}
}
