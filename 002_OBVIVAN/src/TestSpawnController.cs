/*
 * Test input: keys h, j and k spawn pooled categories 0, 1 and 2 at this object's position.
 */
using UnityEngine;

public class TestSpawnController : MonoBehaviour
{
	
	public TestSpawnController ()
	{
		
	}
	
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown("h"))
		{
			Spawn(0);
		}
		
		if (Input.GetKeyDown("j"))
		{
			Spawn(1);
		}
		
		if (Input.GetKeyDown("k"))
		{
			Spawn(2);
		}
	}
	
	public void Spawn(int a)
	{
		// Any exception, such as from a null Spawn result, is swallowed.
		try
		{
		ObjectPoolSystem.instance.Spawn(a).transform.position = gameObject.transform.position;
		}
		catch {}
	}
}
