using UnityEngine;

public partial class StandardCharacterFPS
{
    //Makes a copy of cameraPrefab at the scene root; localCamera is its first child.
    public virtual void InstantiateLocalCam()
    {
        localCameraParent = (Object.Instantiate(cameraPrefab) as GameObject).transform;
        localCamera = localCameraParent.GetChild(0);
    }
}
