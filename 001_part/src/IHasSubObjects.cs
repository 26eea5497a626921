	using UnityEngine;
	
	/*
	Interface to indicate that an entity has subobjects.
	
	*/
	
	
	public interface IHasSubObjects {
	
		/// <summary>
		/// Lets a sub-object notify its owning entity when it dies.
		/// </summary>
		void OnSubobjectDeath();
	
	}
