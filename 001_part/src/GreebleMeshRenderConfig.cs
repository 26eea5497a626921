using UnityEngine;

[System.Serializable]	
public class GreebleMeshRenderConfig : MonoBehaviour{
	public GreebleMeshRenderConfig(){}

	public UnityEngine.Rendering.ShadowCastingMode castShadows;

	//automating setting all the meshes in a greeble pack so that they cast/receive the right shadows efficiently
	[ContextMenu("Set Mesh Render Settings of all children")]
	public virtual void SetMeshRenderSettings(){
		// Every child Transform is visited, including inactive ones and this object itself.
		Component[] allComponents;
		allComponents = gameObject.GetComponentsInChildren (typeof(Transform), true);
		MeshRenderer tempM;
		foreach (Transform t in allComponents) {
			tempM = t.GetComponent<MeshRenderer>();
			if(tempM != null)
				tempM.shadowCastingMode = castShadows;
		}
	}
}
