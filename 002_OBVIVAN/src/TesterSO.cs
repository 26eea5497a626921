/*
 * Asset type that writes a console message when Unity awakens or enables an instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TesterSO", menuName = "Tester/TesterSO", order = 1)]
public class TesterSO : ScriptableObject
{
    public void Awake()
    {
        Debug.Log("Awake");
    }

    public void OnEnable()
    {
        Debug.Log("Enabled");
    }
}
