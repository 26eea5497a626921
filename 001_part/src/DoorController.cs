	/*
	 * Enums for door kinds and a door's initial open or closed state.
	 */
	using UnityEngine;

	[System.Serializable]
	 public enum DoorType  {
		Exit,	
		Teleporter
	}
	
	[System.Serializable]
	 public enum InitialDoorState  {
		Open,	
		Closed
	}
