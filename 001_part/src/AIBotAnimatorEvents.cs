using UnityEngine;

//PREREQUISITES
//This script should be applied to a Player and the Animator System should be using standard class PlayerConstructor
//We reference the Player Constructor Script to gather input information and play animations that are applicable to the player

[System.Serializable]
public class AIBotAnimatorEvents : MonoBehaviour
{
    public StandardCharacter2D character;

    //For enemy facing a direction this is an empty obj that represents a spot
    //to face to or calculate the local camera position from.
    public Transform testDirection;

    //Focus on the bot should be upright relative to the player.
    //If the player rotates and the bot is looking at the ground, something is wrong.
    //Keep the bot roughly vertical relative to the player.

    //Cast test
    private float distanceToCheck;

    //SHOOTING
    //object used for shooting.
    public GameObject meleeWeapon;

    //Keep weapon firing controlled via string
    public string weaponMessage;

    public AIBotAnimatorEvents()
    {
        // This is the default message name. It can be changed in the inspector to target a
        // different receiver method on the weapon.
        weaponMessage = "FirePrimaryStart";
    }

    // Update is called once per frame
    public virtual void Update()
    {
        
    }

    public virtual void OnEnable()
    {
        // Control is restored on every enable, so an object reused from a pool does not keep a
        // frozen state from an interrupted animation.
        EnableMovement();
    }

    //ANIMATION EVENTS FUNCTIONS
    //Animation events are used to call these functions as the animation plays.

    //DisableMovement() & EnableMovement(): Called for 2D platformer enemies.
    //Turns off Player Input and Movement while firing.

    //For melee and plasma gun.
    //Is called during Firing Animations and sometimes when taunting.
    //Faces enemy back at player
    [ContextMenu("Disable Movement")]
    public virtual void DisableMovement()
    {
        if (character != null)
            character.ToggleControlState(false);
    }

    [ContextMenu("Enable Movement")]
    public virtual void EnableMovement()
    {
        if (character != null)
            character.ToggleControlState(true);
    }

    [ContextMenu("Face Direction")]
    public virtual void FaceDirection2D()
    {
        Transform parentTransform = (Transform)character.localCam.cameraPrefab.GetComponent(typeof(Transform));

        //Determine if the direction we want is to the left or right of the character
        AISensor sensorDetection = new AISensor();
        sensorDetection.target = testDirection;
        sensorDetection.GetTargetPosition(character.localCam.localCameraParent);

        //Ask the player character's base script to rotate itself
        character.RotateCam(Mathf.Sign(sensorDetection.targetPosition.x));

        //When we ask the enemy to face a direction it will disable movement
        DisableMovement();
    }

    //Facing out target argument instead using a testdirection
    public virtual void FaceDirection(Transform trgt)
    {
        Transform parentTransform = (Transform)character.localCam.cameraPrefab.GetComponent(typeof(Transform));

        //Determine if the direction we want is to the left or right of the character
        AISensor sensorDetection = new AISensor();
        sensorDetection.target = trgt;
        sensorDetection.GetTargetPosition(character.localCam.localCameraParent);

        //Ask the player character's base script to rotate itself
        character.RotateCam(Mathf.Sign(sensorDetection.targetPosition.x));

        //When we ask the enemy to face a direction it will disable movement
        DisableMovement();
    }

    //Faces target and moves towards it
    public virtual void FaceDirectionFull()
    {
        LocalCameraSidescroller localCamera = character.localCam;
        // The 0.5 is given both as a direct move and as the stick X value.
        character.Move(0.5f);
        character.localInput.ls.stickValues.x = 0.5f;
        localCamera.localCamera.LookAt(testDirection, localCamera.localCameraParent.up);
    }

    //Animation event to fire the melee weapon
    public virtual void FireMelee()
    {
        if (meleeWeapon != null)
            meleeWeapon.SendMessage(weaponMessage, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void EnableShooting()
    {

    }

    public virtual void DisableShooting()
    {

    }
}
