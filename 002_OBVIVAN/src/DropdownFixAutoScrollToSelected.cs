/*
 * On start, scrolls a dropdown's option list so the selected option is in view, using the Dropdown
 * two parents up and the Scrollbar on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownFixAutoScrollToSelected : MonoBehaviour
{
    [HideInInspector] public Dropdown dropDown;
    [HideInInspector] public Scrollbar thisScrollbar;

    void Start()
    {
        thisScrollbar = GetComponent<Scrollbar>();
        dropDown = transform.parent.parent.GetComponent<Dropdown>();
        // With 4 options and value 1 this gives 1 - 1/4 = 0.75, and value 0 gives 1, the top.
        thisScrollbar.value = 1f - (1f * dropDown.value / (1f * dropDown.options.Count));
        // The formula stops at 0.25 for the last of 4 options, so the last index is set to 0, the
        // bottom.
        if (dropDown.value == dropDown.options.Count - 1)
        {
            thisScrollbar.value = 0f;
        }
    }
}
