	/*
	 * Gives the object a random shake. A coroutine picks a new random local position and rotation
	 * target at random intervals, and LateUpdate eases the transform toward the latest target
	 * every frame. Both halves check enabledState, so clearing it freezes the object in place
	 * without stopping the coroutine. The targets are local offsets, so the shake centres on the
	 * parent's origin.
	 */
	using System.Collections;
	using UnityEngine;
	
	[System.Serializable]
	public class CameraWiggler : MonoBehaviour {
		
		public bool enabledState = true;
		public float rateMin= 1.0f;
		public float rateMax = 0.5f;
		public Vector3 posVar;
		public Vector3 rotVar;
		
		public float posSpeed = 1f;
		public float rotSpeed = 1f;
		
		[HideInInspector] public Vector3 targetPos = new Vector3(0,0,0);
		[HideInInspector] public Vector3 targetRot = new Vector3(0,0,0);
		
		public virtual void Start () {}
		
		/// <summary>
		/// A new coroutine starts on every enable; OnDisable stops it, so only one runs at a time.
		/// </summary>
		public virtual void OnEnable () {
			StartCoroutine("ShakeUpdate");
		}

		public virtual void OnDisable () {
			StopCoroutine("ShakeUpdate");
		}

		public virtual void LateUpdate () {
			if (enabledState)
				ShakeLerpRegular();
		}

		
		public virtual IEnumerator ShakeUpdate () {
			while(true) {
				if (enabledState) {		
					// The wait is drawn between rateMin and rateMax on each cycle, so the gap
					// between target changes varies.
					var freq = Random.Range(rateMin,rateMax);
					yield return new WaitForSeconds(freq);
					
					UpdateTarget();
				}
				// Yields one frame on every pass, so the loop does not spin while enabledState is
				// false.
				yield return null;
			}
		}
		
		public virtual void UpdateTarget () {
					// Each axis is drawn uniformly between minus and plus its variance, so a zero
					// variance keeps that axis at zero; rotation values are Euler degrees.
					var posX = Random.Range(-posVar.x,posVar.x);
					var posY = Random.Range(-posVar.y,posVar.y);
					var posZ = Random.Range(-posVar.z,posVar.z);
					
					var rotX = Random.Range(-rotVar.x,rotVar.x);
					var rotY = Random.Range(-rotVar.y,rotVar.y);
					var rotZ = Random.Range(-rotVar.z,rotVar.z);
					
					targetPos = new Vector3(posX,posY,posZ);
					targetRot = new Vector3(rotX,rotY,rotZ);
		}
		public virtual IEnumerator ShakeLerp () {
			while (true) {
			if (enabledState) {
				transform.localPosition = Vector3.Slerp(transform.localPosition, targetPos, (Time.deltaTime*posSpeed));
				transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(targetRot), (Time.deltaTime*rotSpeed));
			}
					yield return null;
			}
		}	
		
		public virtual void ShakeLerpRegular () {
				transform.localPosition = Vector3.Slerp(transform.localPosition, targetPos, (Time.deltaTime*posSpeed));
				transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(targetRot), (Time.deltaTime*rotSpeed));
		}
	}
