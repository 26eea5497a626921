/*
 * Runs a door sequence that walks the player to a point, fades the screen out, teleports the
 * player and fades back in. The door can be used only while it is open. UnlockState switches it
 * between open and closed, toggles two object lists in opposite directions and plays the door
 * animation only when the state actually changes. Start finds the player by tag, spawns the fade
 * canvas and applies the initial state. An Exit door opens when OnMissionComplete is called.
 * StartTeleport launches three coroutines that run in parallel on one timeline set by
 * fadeOutDelay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

[Serializable]
public class TeleporterDoor01 : MonoBehaviour
{
	public DoorType doorType;

	public InitialDoorState initialDoorState;

	/// <summary>
	/// Tracks the state that has been applied. It starts as Closed, so a door that starts closed
	/// skips the Close animation at Start.
	/// </summary>
	private InitialDoorState currentDoorState;

	internal Transform player;

	public Transform walkTo;

	public Transform destination;

	internal FadeControl fadeControl;

	public float sequenceDuration;

	public float fadeOutDelay;

	public UnityEvent onFadeOut;

	[Tooltip("Enable or disable teleporting on fade")]
	public bool canTeleport;

	[Tooltip("Enable or disable walking to location")]
	public bool canMoveTo;

	public Animator animator;

	public GameObject transitionCanvasPrefab;

	private GameObject transitionCanvasInstance;

	[Tooltip("When mission is complete, these objects become enabled")]
	public GameObject[] objectsToEnable;

	[Tooltip("When mission is complete, these objects become disabled")]
	public GameObject[] objectsToDisable;

	public TeleporterDoor01()
	{
		doorType = DoorType.Exit;
		initialDoorState = InitialDoorState.Closed;
		currentDoorState = InitialDoorState.Closed;
		sequenceDuration = 5f;
		fadeOutDelay = 0.1f;
		canTeleport = true;
		canMoveTo = true;
	}

	public virtual void Start()
	{
		if (player == null)
		{
			player = GameObject.FindWithTag("Player").transform;
		}
		if (transitionCanvasPrefab != null)
		{
			transitionCanvasInstance = (GameObject)UnityEngine.Object.Instantiate(transitionCanvasPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			// The canvas is placed under the door's parent, alongside the door rather than under
			// it.
			transitionCanvasInstance.transform.parent = transform.parent;
			fadeControl = (FadeControl)transitionCanvasInstance.GetComponent(typeof(FadeControl));
		}
		if (initialDoorState == InitialDoorState.Open)
		{
			UnlockState(true);
		}
		if (initialDoorState == InitialDoorState.Closed)
		{
			UnlockState(false);
		}
	}

	public virtual void Update()
	{
	}

	public virtual void StartTeleport()
	{
		// The player cannot be killed while the sequence runs, and Teleport undoes this at its
		// end.
		if (currentDoorState == InitialDoorState.Open)
		{
			((HealthScript)player.GetComponent(typeof(HealthScript))).MakeImmortal(true);
			// This is started by name so that Teleport can stop it by name. With fadeOutDelay 0.1,
			// the fade out begins at 0.1 s, the teleport happens at 3.1 s, the fade in at 4.1 s,
			// and the player is unfrozen and can be killed again at 6.1 s.
			StartCoroutine("WalkToLocation");
			StartCoroutine("StartFade");
			StartCoroutine(Teleport());
		}
	}

	public virtual IEnumerator WalkToLocation()
	{
		CutsceneController controller = (CutsceneController)player.GetComponent(typeof(CutsceneController));
		controller.FreezeCharacter(true);
		controller.SetLookTarget(walkTo);
		if (canMoveTo)
		{
			// The player moves one step per frame until within 0.05 units. The loop is cut short
			// when Teleport stops this coroutine.
			while (Vector3.Distance(player.position, walkTo.position) > 0.05f)
			{
				controller.FaceTarget();
				controller.MoveToTarget();
				yield return null;
			}
		}
	}

	public virtual IEnumerator Teleport()
	{
		CutsceneController controller = (CutsceneController)player.GetComponent(typeof(CutsceneController));
		yield return new WaitForSeconds(3f + fadeOutDelay);
		if (canTeleport)
		{
			controller.Teleport(destination);
		}
		if (onFadeOut != null)
		{
			onFadeOut.Invoke();
		}
		// Ends the walk loop in case the player never reached walkTo.
		StopCoroutine("WalkToLocation");
		yield return new WaitForSeconds(3f);
		controller.FreezeCharacter(false);
		((HealthScript)player.GetComponent(typeof(HealthScript))).MakeImmortal(false);
	}

	public virtual IEnumerator StartFade()
	{
		yield return new WaitForSeconds(fadeOutDelay);
		fadeControl.PlayFadeOut();
		yield return new WaitForSeconds(4f);
		fadeControl.PlayFadeIn();
	}

	public virtual void StartSequence()
	{
	}

	public virtual void OnMissionComplete()
	{
		if (doorType == DoorType.Exit)
		{
			UnlockState(true);
		}
	}

	public virtual void UnlockState(bool open)
	{
		if (open)
		{
			foreach (GameObject child in objectsToEnable)
			{
				child.SetActive(true);
			}
			foreach (GameObject child in objectsToDisable)
			{
				child.SetActive(false);
			}
			if (animator != null)
			{
				if (currentDoorState != InitialDoorState.Open)
				{
					animator.Play("Open");
				}
			}
			currentDoorState = InitialDoorState.Open;
		}
		if (!open)
		{
			foreach (GameObject child in objectsToEnable)
			{
				child.SetActive(false);
			}
			foreach (GameObject child in objectsToDisable)
			{
				child.SetActive(true);
			}
			if (animator != null)
			{
				if (currentDoorState != InitialDoorState.Closed)
				{
					animator.Play("Close");
				}
			}
			currentDoorState = InitialDoorState.Closed;
		}
	}
}
