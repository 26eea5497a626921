	using UnityEngine;
	
	/*
	Standard interface to proxy weapon fire commands to a fire mechanism
	
	*/
	
	public interface IFireMechanism {
		/// <summary>
		/// Start and stop calls are expected in pairs around a held fire input.
		/// </summary>
		void FireStart();
	
		void FireStop();
	}
