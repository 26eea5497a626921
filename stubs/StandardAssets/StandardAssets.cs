// Stand-in for the Unity Standard Assets classes the scripts use (image effects, ThirdPersonCharacter): not their code.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		public Shader shader;
		Material made;

		protected Material material { get { if (made == null) made = new Material(shader); return made; } }
	}

	public class ContrastEnhance : MonoBehaviour { }
	public class DepthOfField : MonoBehaviour { }
	public class Fisheye : MonoBehaviour { }
	public class NoiseAndGrain : MonoBehaviour { }
}

namespace UnityStandardAssets.CinematicEffects
{
	public class ScreenSpaceReflection : MonoBehaviour { }
	public class AmbientOcclusion : MonoBehaviour { }
	public class TonemappingColorGrading : MonoBehaviour { }
	public class AntiAliasing : MonoBehaviour { }
	public class LensAberrations : MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public void Move(Vector3 move, bool crouch, bool jump)
		{
			// Ignores crouch and jump and only slides the transform; the Standard Assets character
			// moves through its Animator and Rigidbody.
			transform.position += move * Time.deltaTime;
		}
	}
}
