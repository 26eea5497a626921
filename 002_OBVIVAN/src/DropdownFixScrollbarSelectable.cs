/*
 * On start, makes pressing right on this option's Toggle move focus to the dropdown's scrollbar,
 * found as the second child three parents up.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownFixScrollbarSelectable : MonoBehaviour
{
    [HideInInspector] public Toggle thisToggle;
    [HideInInspector] public Scrollbar scrollBar;

    void Start()
    {
        thisToggle = GetComponent<Toggle>();
        scrollBar = transform.parent.parent.parent.GetChild(1).GetComponent<Scrollbar>();

        // Navigation is a struct, so it is copied, edited and assigned back, because a field of
        // the returned copy cannot be set in place.
        Navigation thisNavigation = thisToggle.navigation;
        thisNavigation.selectOnRight = scrollBar;
        thisToggle.navigation = thisNavigation;
    }
}
