/*
 * Moves a transform to a destination's position and rotation, and zeroes its Rigidbody velocity if
 * it has one. Before each move it sends a "Teleport" message to the player. TeleportThis moves
 * this component's own object but still notifies the player. The two Teleport overloads move the
 * player to either the stored destination or the one passed in. SetTarget and SetDestination
 * replace the references those methods read.
 */
using UnityEngine;

[System.Serializable]
public class SS_Teleporter : MonoBehaviour
{
	[Tooltip("Player")]
	public Transform player;
	public Transform destination;

	// Teleport at instance
	public void TeleportThis(Transform dest)
	{
		Transform playerTransform = player;
		Transform objectTransform = (Transform)GetComponent(typeof(Transform));
		Rigidbody objectRigid = (Rigidbody)GetComponent(typeof(Rigidbody));

		// The message goes out before the move, so receivers still see the old position;
		// DontRequireReceiver means nothing fails when no script handles it.
		playerTransform.SendMessage("Teleport", dest, SendMessageOptions.DontRequireReceiver );
		if(objectRigid != null)
			objectRigid.velocity = new Vector3(0,0,0);
		objectTransform.position = dest.position;
		objectTransform.rotation = dest.rotation;		
	}

	// Different teleports to the saved destination, note the original destination we saved don't change afterwards
	public void Teleport()
	{
		Transform playerTransform = player;
		Rigidbody playerRigid = (Rigidbody)playerTransform.GetComponent(typeof(Rigidbody));
		playerTransform.SendMessage("Teleport", destination, SendMessageOptions.DontRequireReceiver );
		// Clearing velocity keeps prior momentum from carrying the player off the destination.
		if(playerRigid != null)
			playerRigid.velocity = new Vector3(0,0,0);
		playerTransform.position = destination.position;
		playerTransform.rotation = destination.rotation;	
	}

    public void Teleport(Transform dest)
    {
        Transform playerTransform = player;
        Rigidbody playerRigid = (Rigidbody)playerTransform.GetComponent(typeof(Rigidbody));
        playerTransform.SendMessage("Teleport", dest, SendMessageOptions.DontRequireReceiver);
        if (playerRigid != null)
            playerRigid.velocity = new Vector3(0, 0, 0);
        playerTransform.position = dest.position;
        playerTransform.rotation = dest.rotation;
    }

	public void SetTarget(Transform newTransform)
	{
        player = newTransform;
	}

    public void SetDestination(Transform newTransform)
    {
        destination = newTransform;
    }
}
