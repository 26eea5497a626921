/*
 * Holds a character's current input as a ControlStruct. Callers write it one control at a time
 * through the ICharacter methods, or read and replace it whole. Each setter overwrites only its
 * own field, and nothing clears values between frames, so a control keeps its last written value
 * until its setter runs again.
 */
using UnityEngine;

namespace OBVIVAN.TestScripts
{
	public class InterfaceController : MonoBehaviour, ICharacter
	{
		/// <summary>
		/// The latest value of every control, exactly as each setter or SetControlStruct last wrote
		/// it.
		/// </summary>
		public ControlStruct controls;

		public ControlStruct GetControlStruct ()
		{
			return controls;
		}

		/// <summary>
		/// Replaces every control at once and overwrites whatever the single setters wrote before.
		/// </summary>
		public void SetControlStruct (ControlStruct a)
		{
			controls = a;
		}

		/// <summary>
		/// Axis values are stored as given, with no clamping or dead zone.
		/// </summary>
		public void Move (float axis)
		{
			controls.moveAxis = axis;
		}

		public void CameraMoveX (float axis)
		{
			controls.cameraMoveXaxis = axis;
		}

		public void CameraMoveY (float axis)
		{
			controls.cameraMoveYaxis = axis;
		}

		/// <summary>
		/// Bool controls are stored as passed. A caller that sends true and never false leaves the
		/// control held.
		/// </summary>
		public void Shoot (bool state)
		{
			controls.shoot = state;
		}

		public void Jump (bool state)
		{
			controls.jump = state;
		}

		public void Melee (bool state)
		{
			controls.melee = state;
		}

		public void ResetCamera (bool state)
		{
			controls.resetCamera = state;
		}

		public void DetonateGrenadeSingle (bool state)
		{
			controls.detonateGrenadeSingle = state;
		}

		public void DetonateGrenadeAll (bool state)
		{
			controls.detonateGrenateAll = state;
		}

		public void EnergyWeaponStop (bool state)
		{
			controls.EnergyWeaponStop = state;
		}

		public void SelectNextWeapon (bool state)
		{
			controls.selectNextWeapon = state;
		}

		public void SelectLastWeapon (bool state)
		{
			controls.selectLastWeapon = state;
		}

		/// <summary>
		/// The numbered weapon selects each write their own field, so more than one can be true at
		/// the same time.
		/// </summary>
		public void SelectWeapon1 (bool state)
		{
			controls.selectWeapon1 = state;
		}

		public void SelectWeapon2 (bool state)
		{
			controls.selectWeapon2 = state;
		}

		public void SelectWeapon3 (bool state)
		{
			controls.selectWeapon3 = state;
		}

		public void SelectWeapon4 (bool state)
		{
			controls.selectWeapon4 = state;
		}

		public void Activate (bool state)
		{
			controls.activate = state;
		}

	}
}
