/*
 * On every frame, reads the input-manager axes and buttons named in its fields and sends them to
 * the linked InterfaceController.
 */
using UnityEngine;

namespace OBVIVAN.TestScripts
{
	public class InterfacePlayerInput : MonoBehaviour
	{
		public InterfaceController control;

		private string move = "1 Left Stick X";
		private string cameraMoveX = "1 Right Stick X";
		private string cameraMoveY = "1 Right Stick Y";
		private string shoot = "1 Right Trigger";
		private string jump = "1 A Button";

		private void Update ()
		{
			UpdateControls();
		}

		public void UpdateControls ()
		{
			control.Move(Input.GetAxis(move));
			control.CameraMoveX(Input.GetAxis(cameraMoveX));
			control.CameraMoveY(Input.GetAxis(cameraMoveY));
			// The trigger is read as an axis and counts as pressed at any value above 0.
			control.Shoot((Input.GetAxis(shoot) > 0));
			// GetButtonDown is true only on the frame the button goes down. The next Update writes
			// false, so jump lasts one frame per press.
			control.Jump(Input.GetButtonDown(jump));
		}
	}
}
