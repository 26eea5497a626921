/*
 * A serializable value type that bundles one character's input into float axes for movement and
 * camera and bool flags for actions; assigning it copies every field.
 */
namespace OBVIVAN.TestScripts
{
	/// <summary>
	/// The latest input of a character, one field per command.
	/// </summary>
	[System.Serializable]
	public struct ControlStruct
	{
		public float moveAxis;
		public float cameraMoveXaxis;
		public float cameraMoveYaxis;
		/// <summary>
		/// From here on every field is a plain on/off flag, the same bool state that ICharacter's
		/// Shoot and Jump take.
		/// </summary>
		public bool shoot;
		public bool jump;
		public bool melee;
		public bool resetCamera;
		public bool detonateGrenadeSingle;
		public bool detonateGrenateAll;
		public bool EnergyWeaponStop;
		public bool selectNextWeapon;
		public bool selectLastWeapon;
		public bool selectWeapon1;
		public bool selectWeapon2;
		public bool selectWeapon3;
		public bool selectWeapon4;
		public bool activate;
	}
}
