using System.Collections.Generic;
using UnityEngine;

public class MassLightEditor : MonoBehaviour
{
	public Light referenceLight;
	public List<GameObject> allLights = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// ContextMenu adds this method to the component's Inspector menu as SelectLights.
	/// </summary>
	[ContextMenu("SelectLights")]
	public void UpdateLights ()
	{

	}


}
