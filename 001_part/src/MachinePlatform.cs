using UnityEngine;

/// <summary>
/// While activated, ping-pongs the platform through its waypoints in order by moving its Transform
/// directly.
/// </summary>
[System.Serializable]
public class MachinePlatform: MachineToggle {
    public Transform platform;
    public Transform[] waypoints;
    public int currentWaypoint; //current waypoints
    public float moveSpeed = 1;
    public float rotateSpeed = 1;
    /// <summary>
    /// Determines whether platform path is reversed or not, pingpong
    /// </summary>
    [Tooltip("Determines whether platform path is reversed or not, pingpong")]
    bool state = true;
    //Gizmos
    public float gizmoRadius = 0.25f;
    public Color gizmoColor = Color.yellow;
    public bool displayGizmos = true;
    public bool teleportOnStart = true;


    public virtual void Update()
    {
        if (activated)
            WaypointPatrol();
    }
    //Setup is called via Start()
    public override void Setup()
    {
        if (teleportOnStart)
            TeleportToWaypoint(currentWaypoint);
    }
    public virtual void TeleportToWaypoint(int a)
    {
        platform.position = waypoints[a].position;
        platform.rotation = waypoints[a].rotation;
    }
    //The code for activating a platform and making it follow the waypoints
    public virtual void WaypointPatrol()
    {
        //Move towards next waypoint
        MoveToWaypoint();
        //Measure how close it has gotten to waypoint
        float distance = Vector3.Distance(platform.position, waypoints[currentWaypoint].position);
        //If its reached final waypoint, reverse direction
        if (distance == 0)
        {
            SelectWaypoint();

        }
    }
    public virtual void SelectWaypoint()
    {
        //Prevent the platform from going to a negative number
        bool reverseState = true;
        // state false means moving forward; the direction flips at either end before stepping, so
        // the index stays within 0..Length-1.
        if (state == false && currentWaypoint == waypoints.Length - 1)
            state = !state;
        // A single waypoint flips back and forth but still steps out of range; at least two
        // waypoints are needed.
        if (state == reverseState && currentWaypoint == 0)
            state = !state;

        if (state == false)
            currentWaypoint++;
        if (state == reverseState)
            currentWaypoint--;
    }
    public virtual void MoveToWaypoint()
    {
        //How much to move and rotate this frame
        float moveDelta = moveSpeed * Time.deltaTime;
        float rotateDelta = rotateSpeed * Time.deltaTime;
        //Travel or Rotate towards next waypoint
        platform.position = Vector3.MoveTowards(platform.position, waypoints[currentWaypoint].position, moveDelta);
        platform.up = Vector3.RotateTowards(platform.up, waypoints[currentWaypoint].up, rotateDelta, 0);
    }
    public virtual void OnDrawGizmos()
    {
        //Draw From Start to Finish
        if (displayGizmos && waypoints.Length > 0)
        {
            Gizmos.color = gizmoColor;
            for (int i = 0; i < waypoints.Length; i++)
            {
                if(waypoints[i] != null)
                    Gizmos.DrawWireSphere(waypoints[i].position, gizmoRadius);
                if (i + 1 < waypoints.Length && waypoints[i] != null && waypoints[i + 1] != null)
                    Gizmos.DrawLine(waypoints[i].position, waypoints[i + 1].position);
            }
        }
    }
}
