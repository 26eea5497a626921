	/*
	 * Physics behaviour kinds, with explicit values one to three.
	 */
	using UnityEngine;
	
	[System.Serializable]
	public enum physicsType {
		Instant = 1,
		AntiGravity = 2,
		Wind = 3
	}
