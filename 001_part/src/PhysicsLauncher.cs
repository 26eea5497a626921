/*
 * Pushes rigidbodies in this object's box trigger along its local up axis, in the mode chosen by
 * forceType. Instant mode clears the body's velocity on entry and then adds a velocity change.
 * AntiGravity and Wind apply force every physics step, scaled by how far the body sits below the
 * top of the box. It also runs in edit mode, where Update keeps the collider centered at half its
 * height.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

[ExecuteInEditMode]
public class PhysicsLauncher : MonoBehaviour{
    //default physics mode is Instant
    public physicsType forceType = physicsType.Instant;
	public float force;

	//finding true force value
	private float testDist;
	public Transform testObject;

	internal float adjustedForce;
	internal float a;
	internal float b;
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//keep the box collider's center at half of its height
		float yNew = gameObject.GetComponent<BoxCollider> ().size.y /2;
		Vector3 center = gameObject.GetComponent<BoxCollider> ().center;
		center.y = yNew;
		gameObject.GetComponent<BoxCollider> ().center = center;
    }

	IEnumerator OnTriggerEnter(Collider other  ){
		if (forceType == physicsType.Instant) {
            if (other.GetComponent<Rigidbody> () && 
                other.GetComponent<Rigidbody>().isKinematic == false && 
                other.GetComponent<Collider>() &&
                other != null && (object)other != System.Reflection.Missing.Value) {

                // VelocityChange adds to the current velocity, so clearing it first makes the
                // launch independent of how fast the body came in.
                other.GetComponent<Rigidbody> ().velocity = new Vector3 (0,0, 0);

				// The force is added after the next physics step. The re-check covers a body
				// destroyed in the meantime.
				yield return new WaitForFixedUpdate();
                if (other != null && other.GetComponent<Rigidbody>())
                    other.GetComponent<Rigidbody>().AddForce(this.transform.up * force, ForceMode.VelocityChange);

				if (gameObject.GetComponent<AudioSource> ()) {
					gameObject.GetComponent<AudioSource> ().Play ();
				}
			}
		}
	}

	IEnumerator OnTriggerStay(Collider other){
		if (forceType == physicsType.AntiGravity &&
			other.GetComponent<Rigidbody> () &&
			other != null) 
		{			
			// With size.y 4 and a body at local y 1, force is multiplied by 3. The push weakens
			// with height and reverses above the top of the box.
			float adjustedForce = force *(gameObject.GetComponent<BoxCollider> ().size.y - transform.InverseTransformPoint(other.transform.position).y);

			yield return new WaitForFixedUpdate();
			if (other != null && other.GetComponent<Rigidbody>())
				other.GetComponent<Rigidbody> ().AddForce (transform.up * adjustedForce, ForceMode.Acceleration);
        }

        if (forceType == physicsType.Wind && 
            other.GetComponent<Rigidbody>() &&
            other != null)
        {
            float adjustedForce = force * (gameObject.GetComponent<BoxCollider>().size.y - transform.InverseTransformPoint(other.transform.position).y);

            yield return new WaitForFixedUpdate();
            if (other != null && other.GetComponent<Rigidbody>())
                other.GetComponent<Rigidbody>().AddForce(transform.up * (adjustedForce * 10) , ForceMode.Force);
        }
    }

	//finding the exact true value for instant velocity jump
	public void FindCurrentForceValue(){
		testDist = transform.InverseTransformPoint (testObject.position).z;
		
	}
}
