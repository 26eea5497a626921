using System.Collections;
using UnityEngine;

[System.Serializable()]
//We use a gravity zone to control gravity within a certain zone. In this example we're using an array list to store multiple objects. The physics trigger must be applied to a rigidbody.
public class GravityZoneOrbital2 : MonoBehaviour
{
    public ArrayList objectsInZone = new ArrayList();

    //Put these values into the inspector to see the objects in the zone and to define the power of gravity
    public Collider[] objectsInArray;

    public float gravityStrength = 9.81f;

    public bool useGlobalGravity;

    // Use this for initialization
    public virtual void Start()
    {
        objectsInZone = new ArrayList();

        if (useGlobalGravity == true)
            gravityStrength = -(Physics.gravity.y); //Use global gravity if this function is enabled
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // This is a copy of the list that is visible in the inspector. It is rebuilt every frame.
        objectsInArray = (Collider[])objectsInZone.ToArray(typeof(Collider));
    }

    public virtual void FixedUpdate()
    {
        FauxGrav();

        RemoveDeactivatedObjects();
    }

    public virtual void OnDisable()
    {
        RemoveAllObjects();

        Debug.Log("Disabled");
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        //This can be used to do something when physically entering the trigger    
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // Only colliders that have a Rigidbody join the zone, because FauxGrav reads each one's
        // mass.
        if (other.GetComponent<Rigidbody>())
        {
            AddObject(other);

            //Toggle the state of all applicable objects inside the zone
            ToggleGravity(other, false);
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        RemoveObject(other);
    }

    /// <summary>
    /// Toggles the gravity state of rigidbodies or gravity controllers based on the object
    /// </summary>
    /// <param name="obj"> The object we're checking if ready for gravity changes </param> 
    /// <param name="state"> Value of false disables gravity : Value of true enables gravity </param>
    public virtual void ToggleGravity(Collider obj, bool state)
    {
        Rigidbody rigid = (Rigidbody)obj.GetComponent(typeof(Rigidbody));

        GravityControllerScript gCon = (GravityControllerScript)obj.GetComponent(typeof(GravityControllerScript));

        // A GravityControllerScript takes precedence. The Rigidbody's built-in gravity is switched
        // only on objects that have no controller.
        if (rigid != null && gCon == null)
            rigid.useGravity = state;

        if (gCon != null)
            gCon.ChangeGravity(state);
    }

    //Add objects to the list
    public virtual void AddObject(Collider other)
    {
        if (objectsInZone.Contains(other) == false)
        {
            objectsInZone.Add(other);

            ToggleGravity(other, false);
        }

        //Toggle the state of all applicable objects inside the zone
        ToggleGravity(other, false);
    }

    public virtual void RemoveObject(Collider other)
    {
        //Remove any objects using this zone that are passing through in order to clean up the array list
        for (int i = 0; i < objectsInZone.Count; i++)
        {
            Collider newCollider = objectsInZone[i] as Collider;

            if (newCollider == other)
            {
                objectsInZone.RemoveAt(i);

                //Toggle the state of all applicable objects inside the zone
                ToggleGravity(newCollider, true);
            }

        }
    }

    //Remove any objects that have been deactivated or destroyed
    public virtual void RemoveDeactivatedObjects()
    {
        //Cycle through the list, removing any indexes that are null
        for (int i = 0; i < objectsInZone.Count; i++)
        {
            Collider newCollider = objectsInZone[i] as Collider;

            //Make sure target object is a not null and is disabled
            if (newCollider != null && newCollider.gameObject.activeSelf == false)
            {
                objectsInZone.RemoveAt(i);

                //Toggle the state of all applicable objects inside the zone
                ToggleGravity(newCollider, true);

                //Stop any velocity being applied to the object when it is removed, so it turns off on the spot,
                //otherwise gravity controllers will apply switches to that velocity while it is waiting to be called again from the pool
                newCollider.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

            }

            //Make sure the target is not null
            if (newCollider == null)
                objectsInZone.RemoveAt(i);
        }
    }

    //Should be called when the gravity zone is disabled to remove objects in list
    public virtual void RemoveAllObjects()
    {
        foreach (Collider objects in objectsInZone)
        {
            if (objects != null)
            {
                ToggleGravity(objects, true);
            }
        }

        //Clear the list
        objectsInZone.Clear();
    }

    public virtual void DisableGravity()
    {
        foreach (Collider objects in objectsInZone)
        {
            if (objects != null)
            {
                ToggleGravity(objects, false);
                // Velocity is halved once per call, which damps objects as the zone's gravity is
                // switched off.
                objects.GetComponent<Rigidbody>().velocity = objects.GetComponent<Rigidbody>().velocity * 0.5f;
            }
        }
    }

    public virtual void EnableGravity()
    {
        foreach (Collider objects in objectsInZone)
        {
            if (objects != null)
            {
                ToggleGravity(objects, true);
            }
        }
    }

    //This function adds gravity to it's own rigidbody using the mass of the objects that it acts upon
    //We then apply the force in the opposite direction so that it acts as a gravity zone.
    public virtual void FauxGrav()
    {
        foreach (Collider objects in objectsInZone)
        {
            if (objects != null)
            {
                float objectMass = objects.GetComponent<Rigidbody>().mass;

                //Apply the faux gravity           
                objects.GetComponent<Rigidbody>().AddForce((objects.transform.position - gameObject.transform.position).normalized * -gravityStrength * objectMass);
            }
        }
    }
}
