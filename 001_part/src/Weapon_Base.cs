/*
 * Holds the common weapon flags, damage and cooldown settings as inspector fields; both Unity
 * callbacks are empty.
 */
using UnityEngine; 

[System.Serializable]
public class Weapon_Base : MonoBehaviour 
{
	public bool safety = false;
	public bool overheated = false;
	public bool infinite = false;

	public Damager damager;
	public GeneralTimer shootCooldown;

	public virtual void Start () 
	{
	}

	public virtual void Update () 
	{
	}
}
