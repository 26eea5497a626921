	using UnityEngine;
	
	/*
  Basic Character interface

  A character is an entity issuing command of some kind.

  Jump : use to initiate a jumping motion
  Move : use to issue a general move command

  */
	public interface BasicCharacter {
		void	Jump();
		void	Move( float lsTilt );
	}
