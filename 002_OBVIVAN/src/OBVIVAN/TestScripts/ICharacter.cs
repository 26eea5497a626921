namespace OBVIVAN.TestScripts
{
	/// <summary>
	/// Commands that InterfacePlayerInput gives a character.
	/// </summary>
	public interface ICharacter
	{
		void Move (float axis);
		void CameraMoveX (float axis);
		void CameraMoveY (float axis);
		void Shoot (bool state);
		void Jump (bool state);
	}
}
