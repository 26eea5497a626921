	using UnityEngine;
	
	// Used to mark destructibles and give them a common interface
	
	public interface IDestructible {
		/// <summary>
		/// This Destroy is an instance method and does not hide Object.Destroy, which is static.
		/// </summary>
		void Destroy();
	}
