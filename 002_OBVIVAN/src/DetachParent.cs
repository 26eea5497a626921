/*
 * Declares a component with Start and Update hooks whose bodies hold no statements.
 */
using UnityEngine;

public class DetachParent : MonoBehaviour
{
	void Start ()
	{ 
	}
	
	void Update ()
	{
		
	}
}
