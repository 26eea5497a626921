// Stand-in for third-party camera effects (Amplify Bloom, Amplify Motion, temporal AA, LightShafts): only `enabled`.
using UnityEngine;

namespace AmplifyBloom
{
	public class AmplifyBloomEffect : MonoBehaviour { }
}

public class AmplifyMotionEffect : MonoBehaviour { }
public class TemporalReprojection : MonoBehaviour { }
public class VelocityBuffer : MonoBehaviour { }
public class FrustumJitter : MonoBehaviour { }
public class LightShafts : MonoBehaviour { }
