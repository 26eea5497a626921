/*
 * Manages the weapon list. allWeapons holds every slot, availableWeapons is rebuilt from their
 * unlockState flags, and only the selected slot's GameObject stays active. Update starts a
 * WeaponControl coroutine each unpaused frame to route controller and number-key input to
 * selectedWeapon. WeaponSelectionSpeed polls the d-pad to cycle weapons. currentSelection indexes
 * availableWeapons, so every change to unlocks recomputes it. Cycling and the number keys start at
 * index 1, so index 0 is reached only by calling SelectWeapon(0) directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Weapon_Selector : MonoBehaviour, IWeapon
{
    public bool safety;
	public WeaponSlot selectedWeapon;
	public List<WeaponSlot> allWeapons = new List<WeaponSlot>();
	public List<WeaponSlot> availableWeapons = new List<WeaponSlot>();
	/// <summary>
	/// Index into availableWeapons, not allWeapons. The two differ whenever a weapon before the
	/// selection is locked.
	/// </summary>
	public int currentSelection;
	
	public VirtualController controller;
    
    internal List<WeaponUnlockState> unlocks = new List<WeaponUnlockState>();
    
    public void OnEnable() {
    	GetAvailableWeapons();
    	SelectWeapon(1);
    	
    	StartCoroutine(WeaponSelectionSpeed());
    }
    
	public void Update()
	{
		
		// No input is handled while time is paused, and controller is re-read from the first
		// MasterInput entry every frame.
		if (Time.timeScale > 0) {
			StartCoroutine(WeaponControl());
			controller = MasterInput.controllers[0];
		}
	}
	
	/// <summary>
	/// Keeps allWeapons order. For example, A unlocked, B locked and C unlocked gives
	/// availableWeapons A, C, so C moves from index 2 to 1. Each WeaponUnlockState component is
	/// also synced to its slot's flag.
	/// </summary>
	public void GetAvailableWeapons()
	{
		availableWeapons.Clear();
		for (int x = 0; x < allWeapons.Count; x++) 
		{
			if (allWeapons[x].unlockState) availableWeapons.Add(allWeapons[x]);
			
			if (allWeapons[x].weaponObject != null) {
				WeaponUnlockState unlockState = allWeapons[x].weaponObject.GetComponent(typeof(WeaponUnlockState)) as WeaponUnlockState;
				if (unlockState != null) unlockState.unlocked = allWeapons[x].unlockState;
			}
		}
	}
	
	/// <summary>
	/// Queries the component directly instead of the slot's cached interface, and returns null when
	/// the object has no IWeapon.
	/// </summary>
	public string GetInfo(int a) {
		IWeapon weaponInterface = availableWeapons[a].weaponObject.GetComponent(typeof(IWeapon)) as IWeapon;
		if (weaponInterface != null) return weaponInterface.GetStats();
		return null;
	}
	
	public void UnlockWeapon(int a)
	{
		allWeapons[a].unlockState = true;
		GetAvailableWeapons();
		// After the rebuild, finds where the newly unlocked slot landed and selects it.
		for (int x = 0; x < availableWeapons.Count; x++) if (availableWeapons[x] == allWeapons[a]) SelectWeapon(x);
	}
	public void UnlockAllWeapons() {
		for (int x = 0; x < allWeapons.Count; x++) allWeapons[x].unlockState = true;
		GetAvailableWeapons();
		// Unlocking shifts positions, so the index is recomputed to keep the same weapon selected.
		currentSelection = availableWeapons.IndexOf(selectedWeapon);
	}
	
	public void LockWeapon(int a)
	{
		allWeapons[a].FirePrimaryStop();
		allWeapons[a].unlockState = false;
		GetAvailableWeapons();
		
		// Losing the selected weapon steps back one index, e.g. from 3 to 2. From index 0 or 1 it
		// wraps to the last one. Otherwise the current weapon is kept at its new index.
		if (selectedWeapon == allWeapons[a]) SelectWeapon(currentSelection > 1 ? currentSelection - 1 : availableWeapons.Count - 1);
		else currentSelection = availableWeapons.IndexOf(selectedWeapon);
	}
	
	/// <summary>
	/// Out-of-range requests are clamped, so pressing 4 with three available weapons selects index
	/// 2. With an empty list the clamp gives -1 and the indexing throws.
	/// </summary>
	public void SelectWeapon(int a)
	{
		int oldValue = currentSelection;
		GetAvailableWeapons();
		
		currentSelection = a;
	
		oldValue = Mathf.Clamp(oldValue, 0, availableWeapons.Count - 1);
		currentSelection = Mathf.Clamp(currentSelection, 0, availableWeapons.Count - 1);
		selectedWeapon = availableWeapons[currentSelection];
		
		for (int x = 0; x < allWeapons.Count; x++) 
		{
			GameObject obj = allWeapons[x].weaponObject;
			if (obj != null) {
				// The weapon taken up again clears the timers that stopped with its object.
				if (allWeapons[x] == selectedWeapon && !obj.activeSelf) selectedWeapon.WeaponReset();
				// Every slot object except the selected one is deactivated, so only one weapon
				// runs its own scripts at a time.
				obj.SetActive(allWeapons[x] == selectedWeapon);
			}
		}
		
		// The slot at the previous index, clamped to the rebuilt list, is told to stop primary
		// fire, except index 0.
		if (oldValue != 0) availableWeapons[oldValue].FirePrimaryStop();
		
	}
	
	public void SelectNext()
	{
		int oldSelect = currentSelection;
		currentSelection++;
		// Wraps and then skips index 0. With four weapons, going next from 3 gives 4, wraps to 0,
		// and is clamped to 1.
		currentSelection = (int)Mathf.Repeat(currentSelection, availableWeapons.Count);
		currentSelection = Mathf.Clamp(currentSelection, 1, availableWeapons.Count - 1);
		SelectWeapon(currentSelection);
		availableWeapons[oldSelect].FirePrimaryStop();
	}
	public void SelectPrevious()
	{
		int oldSelect = currentSelection;
		availableWeapons[currentSelection].FirePrimaryStop();
		currentSelection--;
		// Moving down onto 0 is turned into -1 so Repeat wraps it to the last index. With four
		// weapons, going back from 1 selects 3.
		if (currentSelection == 0) currentSelection = -1;
		currentSelection = (int)Mathf.Repeat(currentSelection, availableWeapons.Count);
		currentSelection = Mathf.Clamp(currentSelection, 1, availableWeapons.Count - 1);
		SelectWeapon(currentSelection);
		availableWeapons[oldSelect].FirePrimaryStop();
		
	}
	
	/// <summary>
	/// Keyboard and mouse mapping: space drives primary fire, right and middle buttons drive
	/// secondary and special, and d and a cycle weapons. Unlike WeaponControl it does not check
	/// safety.
	/// </summary>
	private void KeyboardMouseWeaponControl() {
		IWeapon weap;
		weap = selectedWeapon;
		
		if (Input.GetKeyDown("space")) weap.FirePrimaryStart();
		if (Input.GetKeyUp("space")) weap.FirePrimaryStop();
		if (Input.GetKey("space")) weap.FirePrimaryStay();
		
		
		if (Input.GetMouseButtonDown(0)) {
		}
		if (Input.GetMouseButton(0)) {
		}
		if (Input.GetMouseButtonUp(0)) {
		}
		
		if (Input.GetMouseButtonDown(1)) weap.FireSecondaryStart();
		if (Input.GetMouseButton(1)) weap.FireSecondaryStay();
		if (Input.GetMouseButtonUp(1)) weap.FireSecondaryStop();
		
		if (Input.GetMouseButtonDown(2)) weap.FireSpecialStart();
		if (Input.GetMouseButton(2)) weap.FireSpecialStay();
		if (Input.GetMouseButtonUp(2)) weap.FireSpecialStop();
		
		if (Input.GetKeyDown("d")) {
			SelectNext();
		}
		
		if (Input.GetKeyDown("a")) { 
			SelectPrevious();
		}
	}
	public void SetSafety(bool a) {
		safety = a;
	}
	
	/// <summary>
	/// Started anew every frame, it runs to completion in that frame except on trigger release.
	/// weap is captured before the number keys are read, so fire input in the same frame goes to
	/// the previous weapon.
	/// </summary>
	private IEnumerator WeaponControl() {
	    IWeapon weap;
		weap = selectedWeapon;
		
		if (Input.GetKeyDown("1")) SelectWeapon(1);
		if (Input.GetKeyDown("2")) SelectWeapon(2);
		if (Input.GetKeyDown("3")) SelectWeapon(3);
		if (Input.GetKeyDown("4")) SelectWeapon(4);
		
		if (controller.leftTrigger.up_Button.onButtonDown || controller.rightTrigger.up_Button.onButtonDown) {
		    // Safety gates only start and stay calls. Stop calls always go through, so weapons
		    // still stop if safety is switched on mid-fire.
		    if (!safety) weap.FirePrimaryStart();
		}
        if (controller.leftTrigger.up_Button.onButtonStay || controller.rightTrigger.up_Button.onButtonStay) {
            if (!safety) weap.FirePrimaryStay();
        }
        if (controller.lb_Button.onButtonDown) {
            if (!safety) weap.FireSecondaryStart();
        }
        if (controller.lb_Button.onButtonStay) {
            if (!safety) weap.FireSecondaryStay();
        }
        if (controller.lb_Button.onButtonUp) {
            weap.FireSecondaryStop();
        }
        
        
        if (controller.rb_Button.onButtonDown) {
            if (!safety) weap.FireSpecialStart();
        }
        if (controller.rb_Button.onButtonStay) {
            if (!safety) weap.FireSpecialStay();
        }
        if (controller.rb_Button.onButtonUp) {
            weap.FireSpecialStop();
        }
        
        if (controller.dpad.left_Button.onButtonDown) {
        }
        if (controller.dpad.right_Button.onButtonDown) {

        }
        // The delayed stop goes to the weapon captured at the start, even if the selection changes
        // during the 0.01 second wait.
        if (controller.leftTrigger.up_Button.onButtonUp || controller.rightTrigger.up_Button.onButtonUp) {
            yield return new WaitForSeconds(0.01f);
            weap.FirePrimaryStop();
        }
	
	}
	
	/// <summary>
	/// Checked every frame, so one d-pad press moves exactly one step.
	/// </summary>
	public IEnumerator WeaponSelectionSpeed() {
	    while (true) {
            if (controller.dpad.right_Button.onButtonDown) {
                SelectNext();
            }
            
            if (controller.dpad.left_Button.onButtonDown) {
                SelectPrevious();
            }
            yield return null;
        }
    }
	
	/// <summary>
	/// Only unlocked slots are reset; locked ones keep their timers.
	/// </summary>
	public void WeaponReset () {
		Debug.Log("Weapon Selector Reset");
		
		foreach (WeaponSlot w in availableWeapons) {
			w.WeaponReset();
		}
	}
	
	/// <summary>
	/// The selector's own IWeapon members do nothing. Weapons receive input through selectedWeapon
	/// instead.
	/// </summary>
	public void FirePrimaryStart() {
	}
	public void FirePrimaryStay() {
	}
	public void FirePrimaryStop() {
	}
	public void FireSecondaryStart() {
	}
	public void FireSecondaryStay() {
	}
	public void FireSecondaryStop() {
	}
	public void FireSpecialStart() {
	}
	public void FireSpecialStay() {
	}
	public void FireSpecialStop() {
	}
	public void Reload() {
	}
	public void Equip() {
	}
	public void Unequip() {
	}
	public string GetStats() {
		return null;
	}
}
