/*
 * Runs a door-locking enemy event. StartEvent closes the listed doors, and every enemy death under
 * enemyGroups is counted. Once the count reaches the number of enemies found at Start, the
 * completion event fires and the doors reopen. Start must run before any deaths, because it builds
 * the enemy list and subscribes to each onDeath.
 */
using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;


	[System.Serializable]
	public class EnemyDoorEvent : MonoBehaviour {
		public bool completed= false;
		public int enemiesDestroyed= 0;
		public SafetyDoorControl[] doorList;
		HealthScript[] enemyList;
		// Each gameobject contains multiple enemies with HealthScript as children
    	public GameObject[] enemyGroups;

		public virtual void Start(){
			
			GetAllEnemiesFull();
			SubscribeToEnemies();
			
		}

		public virtual void	Update ()  {
		}
		
		public virtual void	SubscribeToEnemies ()  {
			foreach(HealthScript hp in enemyList) {
				hp.healthEvents.onDeath.AddListener (EnemyKilled);
			}
		}

		public virtual void	GetAllEnemiesFull ()  {
			List<HealthScript> list = new List<HealthScript>();
			foreach(GameObject g in enemyGroups) {
				// The true argument includes inactive children, so enemies that are not yet
				// enabled are counted too.
				var subs = g.GetComponentsInChildren(typeof(HealthScript), true);
				foreach (HealthScript o in subs) {
					list.Add(o);
				}
			}
			enemyList = list.ToArray();
		}
		
		public UnityEvent onEventStart;
		public UnityEvent onEventComplete;
		public UnityEvent onEnemyKilled;

		public virtual void	EnemyKilled ()  {
			if (completed == false) {
				enemiesDestroyed ++;
				if (onEnemyKilled != null) {
					onEnemyKilled.Invoke();
				}
				
				// This counts death events, not distinct enemies: with groups of 3 and 2, the
				// fifth death completes the event, and completed blocks any later counting.
				if (enemiesDestroyed >= enemyList.Length) {
					EventComplete();
				}
			}
		}
		
		public virtual void	StartEvent ()  {

			if (completed == false) {
				if (onEventStart != null) {	
					onEventStart.Invoke();
				}
				
				CloseAllDoors();
				}
			
		}
		
		public virtual void	EventComplete ()  {
			
			if (onEventComplete != null) {
				onEventComplete.Invoke();
			}
			
			
			completed = true;
			OpenAllDoors();
		}
		
		void	CloseAllDoors ()  {
			foreach (SafetyDoorControl door in doorList) {
					door.CloseDoor();
				}
		}
		
		
		void	OpenAllDoors ()  {
			foreach (SafetyDoorControl door in doorList) {
					door.OpenDoor();
				}
		}

	}
