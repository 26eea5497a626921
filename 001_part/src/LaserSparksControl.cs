using UnityEngine;

[System.Serializable]

public class LaserSparksControl : MonoBehaviour{
	public GameObject sparkParticles;

	public GameObject sparkLight;

	public GameObject sound;

	public GameObject flare;

	private GameObject particleInstance;
	private GameObject sparkLightInstance;
	private GameObject soundInstance;
	private GameObject flareInstance;

	//COMPONENT REFERENCES
	public ParticleSystem ps;

	public Light lght;

	public AudioSource snd;

	public LensFlare flr;

	public float offset;//offset from parent transform face, can be used to create a push back effect

	public LaserSparksControl(){
		// A negative local z puts the effects slightly in front of the surface along the laser's
		// path.
		offset = -0.1f;//create spark far enough from wall to appear to come from laser
	}

	void Awake(){
		// Instances are made once in Awake and reused, then switched off until a ray hits.
		CreateLaserEnd ();//create the other game assets off screen
		DisableLaser ();//turn off components
	}

	//creates a copy of the given assets
	public virtual void CreateLaserEnd(){		
		//create instances of prefab assets at this transform's position
		particleInstance = (GameObject) Instantiate(sparkParticles, this.transform.position, this.transform.rotation);
		sparkLightInstance = (GameObject) Instantiate(sparkLight, this.transform.position, this.transform.rotation);
		soundInstance = (GameObject) Instantiate(sound, this.transform.position, this.transform.rotation);
		flareInstance = (GameObject) Instantiate(flare, this.transform.position, this.transform.rotation);

		//assign parent transforms from laserRayBeam to make it a child (script of laserbeam and laserray are not handled here)
		particleInstance.transform.parent = this.transform;
		// Parenting makes the effects follow this transform as the raycast moves it.
		sparkLightInstance.transform.parent = this.transform;
		soundInstance.transform.parent = this.transform;
		flareInstance.transform.parent = this.transform;

		//set the relative offsets of the instances
		Vector3 particlePos = particleInstance.transform.localPosition;
		particlePos.z = offset;
		particleInstance.transform.localPosition = particlePos;
		Vector3 lightPos = sparkLightInstance.transform.localPosition;
		lightPos.z = offset;
		sparkLightInstance.transform.localPosition = lightPos;
		Vector3 soundPos = soundInstance.transform.localPosition;
		soundPos.z = offset;
		soundInstance.transform.localPosition = soundPos;
		Vector3 flarePos = flareInstance.transform.localPosition;
		flarePos.z = offset;
		flareInstance.transform.localPosition = flarePos;

		//rotate particle effect so it faces the normal glancing angle from a raycast 
		Vector3 particleRot = particleInstance.transform.localEulerAngles;
		// The particles are flipped 180 degrees so they spray back towards the laser.
		particleRot.y = 180.0f;
		particleInstance.transform.localEulerAngles = particleRot;

		ps = (ParticleSystem) particleInstance.GetComponent(typeof(ParticleSystem));

		lght = (Light) sparkLightInstance.GetComponent(typeof(Light));

		snd = (AudioSource) soundInstance.GetComponent(typeof(AudioSource));

		flr = (LensFlare) flareInstance.GetComponent(typeof(LensFlare));
	}

	//disables all components to prevent overlap with other sparks on other raycasts
	public virtual void DisableLaser(){
		if(ps != null)
			ps.Stop ();
		if (lght != null)
			lght.enabled = false;
		if(snd != null)
			snd.enabled = false;
		if(flr != null)
			flr.enabled = false;
	}
	
	public virtual void EnableLaser(){
		if(ps != null)
			ps.Play ();
		// Unlike DisableLaser, these references are not null-checked, so all three instances need
		// their components.
		lght.enabled = true;
		snd.enabled = true;
		flr.enabled = true;
	}

	//Spark movement are handled with Laser Raycasting, more control over collisions
	public virtual void UpdateLaser(){
		//adjust the size of the light and flare to create a strobing effect
		flr.brightness = Random.Range (0.5f, 3.5f);
		lght.intensity = Random.Range(0, 4.5f);
		lght.range = Random.Range (3.0f, 5.0f);
	}
}
