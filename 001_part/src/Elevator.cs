using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Moves a platform step by step along waypoints toward a chosen final waypoint, easing its speed
/// near the start and end of each trip.
/// </summary>
[System.Serializable]
public class Elevator: MonoBehaviour {
    UnityEvent onActivated;
    public bool activeState;
    public bool direction = true;
    public Transform platform;
    public Transform[] waypoints; // waypoint to navigate towards
    public int currentWaypoint; //current waypoint
    public int targetWaypoint; //waypoint the platform is currently going to
    public int finalWaypoint; //the waypoint the platform is supposed to reach by the end, as configured by the player
    public float moveSpeed = 1.0f; // how much the script is allowed to move by
    public float rotateSpeed = 1.0f; // how much the script is allowed to rotate by
    //Gizmos
    public float gizmoRadius = 0.25f; 
    public Color gizmoColor = Color.yellow;
    public bool displayGizmos = true;
    //Timer
    public float selectionDelay = 1.0f;
    //Text 
    public Text textDisplay;
    //Smoothing
    public AnimationCurve smoothCurve;
    public float smoothDistance = 3;
    public float distToTarget = 0;
    public float distToFinal = 0;
    
    public float finalSpeed; //the speed that is currently applied as the platform approaches or leaves a waypoint

	// Use this for initialization
	public virtual void Start () {
        Setup();
	}

    public virtual void Setup()
    {
        //Set Current Waypoint to be in Bounds
        currentWaypoint = Mathf.Clamp(currentWaypoint, 0, waypoints.Length - 1);
        //Set the finalWaypoint to where the platform will start
        finalWaypoint = currentWaypoint;
        //Move platform towards current waypoints
        TeleportToWaypoint(currentWaypoint);
        UpdateText();
    }
    public virtual void TeleportToWaypoint(int a)
    {
        platform.position = waypoints[a].position;
        platform.rotation = waypoints[a].rotation;       
    }
    public virtual void Activate(int a)
    {
        //Activate Elevator
        a = Mathf.Clamp(a, 0, waypoints.Length - 1);
        finalWaypoint = a;
        //The direction decides which way it will go through the waypoints
        if (finalWaypoint >= currentWaypoint)
            direction = true;
        // When finalWaypoint equals currentWaypoint both tests pass and direction ends up false.
        if (finalWaypoint <= currentWaypoint)
            direction = false;
        // Stopping by name only works because the coroutine is started by name; a new request
        // restarts the trip from the current position.
        StopCoroutine("MoveToWaypoint");
        StartCoroutine("MoveToWaypoint");
        UpdateText();
    }
    public virtual void UpdateText()
    {
        //Update the text display
        if (textDisplay != null)
            textDisplay.text = string.Empty + (finalWaypoint + 1);
    }
    public virtual void ActivateUp()
    {
        // Steps from finalWaypoint, not currentWaypoint, so repeated presses queue further floors;
        // Activate clamps the result to the ends.
        Activate(finalWaypoint + 1);
    }
    public virtual void ActivateDown()
    {
        Activate(finalWaypoint - 1);
    }

    public virtual IEnumerator MoveToWaypoint()
    {
        //Set the ELevator to Active so that the ButtonActivator cannot be used again
        activeState = true;
        bool state = true;
        float moveDelta; //how much to move this frame
        float rotateDelta; //how much to rotate this frame
        //Smoothing
        float finalDistance; //how close to the final waypoint platform currently is
        
        
        // The delay before moving lets several up or down presses adjust finalWaypoint before
        // travel starts.
        yield return new WaitForSeconds(selectionDelay);
        //Distance to be travelled by platform
        finalDistance = Vector3.Distance(platform.position, waypoints[finalWaypoint].position);
        while (state)
        {
            //Smooth Acceleration and Deceleration

            //Set finalSpeed to default moveSpeed
            finalSpeed = moveSpeed;
            //Distance remaining for Target Waypoint and final Waypoint
            distToTarget = Vector3.Distance(platform.position, waypoints[targetWaypoint].position);
            distToFinal = Vector3.Distance(platform.position, waypoints[finalWaypoint].position);

            //Accelerate towards target Waypoint
            if (finalDistance - distToFinal <= this.smoothDistance)
                finalSpeed = moveSpeed * smoothCurve.Evaluate(1 - ((finalDistance - distToFinal) / smoothDistance));
            //Decelerate as it approaches targetWaypoint
            if (distToFinal <= smoothDistance)
                finalSpeed = moveSpeed * smoothCurve.Evaluate(1 - (distToFinal / smoothDistance));

            //How much to move this frame
            moveDelta = finalSpeed * Time.deltaTime;
            //How much to rotate this frame
            rotateDelta = rotateSpeed * Time.deltaTime;


            if (direction == true)
            {
                targetWaypoint = currentWaypoint + 1;
                targetWaypoint = Mathf.Clamp(targetWaypoint, 0, waypoints.Length - 1);
            }
            if(direction == false)
            {
                // Moving down, the target is currentWaypoint itself, because currentWaypoint is
                // clamped to at most Length - 2 and counts one below the position reached.
                targetWaypoint = currentWaypoint;
                targetWaypoint = Mathf.Clamp(targetWaypoint, 0, waypoints.Length - 1);
            }


            //Travel or Rotate towards Target waypoint
            platform.position = Vector3.MoveTowards(platform.position, waypoints[targetWaypoint].position, moveDelta);
            platform.up = Vector3.RotateTowards(platform.up, waypoints[targetWaypoint].up, rotateDelta, 0);
            //When it reaches targetwaypoint
            if (platform.position == waypoints[targetWaypoint].position)
            {
                //Method of exiting the coroutine
                if (waypoints[targetWaypoint] == waypoints[waypoints.Length - 1])
                    state = false;
                if (waypoints[targetWaypoint] == waypoints[finalWaypoint])
                    state = false;

                //Increment waypoint up or down
                if (direction == true)
                {
                    currentWaypoint++;
                    // Capped at Length - 2 so currentWaypoint + 1 stays a valid target while
                    // moving up.
                    currentWaypoint = Mathf.Clamp(currentWaypoint, 0, waypoints.Length - 2);
                }
                if (direction == false)
                {
                    currentWaypoint--;
                    currentWaypoint = Mathf.Clamp(currentWaypoint, 0, waypoints.Length - 2);
                }

            }
            yield return null;
        }
            activeState = false;

    }
    public virtual void OnDrawGizmos()
    {
        //Draw From Start to Finish
        if (displayGizmos && waypoints.Length > 0)
        {
            Gizmos.color = gizmoColor;
            for (int i = 0; i < waypoints.Length; i++)
            {
                if (waypoints[i] != null)
                {
                    //Draw a different color for the final waypoint
                    if (i == finalWaypoint)
                        Gizmos.color = Color.green;
                    Gizmos.DrawWireSphere(waypoints[i].position, gizmoRadius);
                    //Draw Lines between waypoints
                    if (i + 1 < waypoints.Length)
                    {
                        Gizmos.color = gizmoColor;
                        Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
                    }
                }
            }
        }

    }
}
