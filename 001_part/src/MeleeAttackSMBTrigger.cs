/*
 * Forwards animation-driven calls to a weapon and a character: FireMelee sends a named message to
 * the weapon, and the movement methods switch the character's master control state. Each call does
 * nothing while its target is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class MeleeAttackSMBTrigger : MonoBehaviour
{
    public GameObject meleeWeapon;
    public StandardCharacter2D character;
    public string weaponMessage = "Fire";

    public virtual void OnEnable()
    {
        EnableMovement();
    }
     
    public virtual void FireMelee()
    {
        if(meleeWeapon != null)
        {
            // DontRequireReceiver keeps SendMessage from logging an error when nothing on the
            // weapon has a method named weaponMessage.
            meleeWeapon.SendMessage(weaponMessage, SendMessageOptions.DontRequireReceiver);
        }
    }

    [ContextMenu("Disable Movement")]
    public virtual void DisableMovement()
    {
        if(character != null)
        {
            character.ToggleMasterControlState(false);
        }
    }
    [ContextMenu("Enable Movement")]
    public virtual void EnableMovement()
    {
        if(character != null)
        {
            character.ToggleMasterControlState(true);
        }
    }
    
}
