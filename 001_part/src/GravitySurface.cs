using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;


[System.Serializable]
public class UnityEventCollider : UnityEvent<Collider> { }

[System.Serializable]
public class GravitySurfaceNew : MonoBehaviour
{
    [TooltipAttribute("This script should be applied to the trigger and the collider should be a child object")]
    public List<Collider> objectsInZone = new List<Collider>();
    [TooltipAttribute("The mesh we get the vertices from")]
    public MeshFilter mesh;
    internal List<Vector3> meshVertices = new List<Vector3>();
    internal List<Vector3> meshNormals = new List<Vector3>();
    internal Collider thisCollider;

    [HideInInspector]
    public UnityEventCollider onEnterZone;
    [HideInInspector]
    public UnityEventCollider onExitZone;

    // Use this for initialization
    public virtual void Start()
    {
        // The vertices and normals are copied once at Start, so if the mesh is deformed later the
        // stored copies fall out of date. They are indexed in parallel, so both lists must be the
        // same length.
        meshVertices = new List<Vector3>(mesh.mesh.vertices);
        meshNormals = new List<Vector3>(mesh.mesh.normals);

        thisCollider = (Collider)base.GetComponent(typeof(Collider));

        // The exit event resets gravity to world through OnObjectExit. RemoveObjects also calls
        // SetToWorld, so an object that leaves is reset twice.
        onExitZone.AddListener(OnObjectExit);

       
    }

    // Update is called once per frame
    public virtual void Update()
    {
        CullNullObjects();
        GetNearestNormal();


    }

    public virtual void OnTriggerStay(Collider other)
    {
        AddObjects(other);

    }

    public virtual void OnTriggerExit(Collider other)
    {
        RemoveObjects(other);

        
    }

    //Removes objects that have been destroyed from the list of gravity affected objects
    public virtual void CullNullObjects()
    {
        //Remove index of objects that are no longer in the zone as a priority
        if (objectsInZone.Count > 0)
        {
            for (int x = 0; x < objectsInZone.Count; x++)
            {
                //Since this is a list of unknown elements, we need to perform a check before removing. This way if the object is null or not active we can remove it from the list.
                if (objectsInZone[x] == null || objectsInZone[x] == System.Type.Missing || (thisCollider.bounds.Contains(((Transform)(objectsInZone[x].GetComponent(typeof(Transform)))).position) && objectsInZone[x].gameObject.activeSelf) == false)
                    objectsInZone.Remove(objectsInZone[x]);
            }
        }
    }

    public virtual void AddObjects(Collider other)
    {
        if (objectsInZone.Contains(other) == false)
        {
            // Because of the Contains check above, onEnterZone fires once per entry, even though
            // OnTriggerStay calls this every frame.
            objectsInZone.Add(other);

            //If there is an event marked to modify gravity, execute it
            if (onEnterZone != null)
                onEnterZone.Invoke(other);
        }
    }

    public virtual void RemoveObjects(Collider other)
    {
        //Set gravity to normal by setting target normal and gravity back to standard
        GravityControllerScript gCon = (GravityControllerScript)other.GetComponent(typeof(GravityControllerScript));

        if(gCon)
        gCon.SetToWorld();

        objectsInZone.Remove(other);

        //If there are particle systems to trigger along the surface, execute based on an event
        if (onExitZone != null)
            onExitZone.Invoke(other);
    }

    //Returns the normal direction of the polygonal surface
    public virtual void GetNearestNormal()
    {
        int meshIndex;
        for (int i = 0; i < objectsInZone.Count; i++)
        {
            Collider affectedObject = objectsInZone[i];

            if (affectedObject != null)
            {

                //Set up temp variables to store
                var gravNormal = new Vector3();
                var gravNormalPosition = new Vector3();

                // Vertex 0 is the starting candidate. This assumes the mesh has at least one
                // vertex.
                Vector3 mHit = ((Transform)(mesh.GetComponent(typeof(Transform)))).TransformPoint(meshVertices[0]);

                float dist = Vector3.Distance(mHit, ((Transform)(affectedObject.GetComponent(typeof(Transform)))).position);

                //Cycle through vertices to find the nearest to our object
                for (meshIndex = 0; meshIndex < meshVertices.Count; meshIndex++)
                {
                    float nextdist = Vector3.Distance(((Transform)(mesh.GetComponent(typeof(Transform)))).TransformPoint(meshVertices[meshIndex]), ((Transform)(affectedObject.GetComponent(typeof(Transform)))).position); //Get the Distance from Raycast hit to Vertex

                    //If the vertex we're looking at is at least as close as the previous, it becomes the new nearest
                    if (nextdist <= dist)
                    {
                        // The normal is converted to world space with TransformDirection, which
                        // keeps it unit length under non-uniform scale, unlike TransformVector.
                        gravNormal = ((Transform)(mesh.GetComponent(typeof(Transform)))).TransformDirection(meshNormals[meshIndex]);
                        gravNormalPosition = ((Transform)(mesh.GetComponent(typeof(Transform)))).TransformPoint(meshVertices[meshIndex]);

                        dist = nextdist;
                    }
                }

                //Add or apply the strongest normal to the objects is list via the gravity controller
                GravityControllerScript gCon = (GravityControllerScript)affectedObject.GetComponent(typeof(GravityControllerScript));

                if (gCon != null)
                {
                    // Orientation and gravity both take the nearest vertex's normal. SetGravity
                    // applies it only if the controller's applyGravity is set.
                    gCon.SetOrientation(gravNormal);
                    gCon.SetGravity(gravNormal);
                }
            }
        }
    }

    public virtual void OnObjectExit(Collider obj)
    {
        //Set gravity to normal by setting target normal and gravity back to standard
        GravityControllerScript gCon = (GravityControllerScript)obj.GetComponent(typeof(GravityControllerScript));

        if (gCon)
            gCon.SetToWorld();
    }
}
