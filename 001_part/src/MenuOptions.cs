/*
 * Options menu that edits the StateOptions singleton's data through arrays of toggles, sliders and
 * dropdowns, matched to the data arrays by index. Apply copies the controls into the data and then
 * has StateOptions apply it. Revert has StateOptions restore its data and redraws the controls.
 * Revert runs on Start, on open and on close, so edits made without Apply are dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class MenuOptions : BaseMenu
{
	public Button buttonApply;
	public Button buttonRevert;
	public Toggle[] toggles;
	public Slider[] sliders;
	public Dropdown[] dropdowns;
	public Button buttonClearCache;
	public MenuModal modalMenu;
	public virtual void Awake()
	{
		SubscribeEvents ();
		// Set up buttons here
		buttonApply.onClick.AddListener(Apply);
		buttonRevert.onClick.AddListener(Revert);
		onClose.AddListener (Revert);
		onOpen.AddListener (Revert);
		if (buttonClearCache != null)
		{
			buttonClearCache.onClick.AddListener (ClearCache);
		}
	}
	public virtual void Start()
	{
		Revert ();
	}
	public virtual void Apply()
	{
		UpdateData ();
		StateOptions.instance.Apply ();
	}
	public virtual void Revert()
	{
		if (StateOptions.instance != null)
		{
			StateOptions.instance.Revert ();
			UpdateUI ();
		}
		if (StateOptions.instance == null)
		{
			Debug.LogError ("No instance of StateOptions singleton exists. Add singleton to scene to make error go away.");
		}
	}
	public virtual void UpdateUI()
	{
		DataOptions data = StateOptions.instance.data;
		// Each data array must be at least as long as its matching control array, or the index
		// goes out of range.
		for (int i = 0; i < toggles.Length; i++)
		{
			toggles[i].isOn = data.toggles[i];
		}
		for (int i = 0; i < sliders.Length; i++)
		{
			sliders[i].value = data.sliders[i];
		}
		for (int i = 0; i < dropdowns.Length; i++)
		{
			dropdowns[i].value = data.dropdowns [i];
		}
	}
	public virtual void UpdateData()
	{
		DataOptions data = StateOptions.instance.data;
		for (int i = 0; i < toggles.Length; i++)
		{
			data.toggles[i] = toggles[i].isOn;
		}
		for (int i = 0; i < sliders.Length; i++)
		{
			// Slider values are truncated to int when stored, so 3.9 is stored as 3.
			data.sliders[i] = (int)sliders[i].value;
		}
		for (int i = 0; i < dropdowns.Length; i++)
		{
			data.dropdowns[i] = dropdowns[i].value;
		}
	}
	public virtual void ClearCacheModal()
	{
		modalMenu.OpenPanel ("Clear texture cache?",()=>ClearCache(), ()=>modalMenu.ClosePanel());
	}
	public virtual void ClearCache()
	{
		Caching.CleanCache ();
	}
}
