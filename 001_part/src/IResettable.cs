	using UnityEngine;
	
	/*
Standard interface to call Reset() methods on controllers
	
	*/
	public interface IResettable {
		/// <summary>
		/// A MonoBehaviour implementing this also gets Reset called by the editor when the
		/// component is reset.
		/// </summary>
		void Reset();
	}
