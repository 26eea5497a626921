/*
 * Declares a plain class whose Start and Update methods are empty.
 */
using UnityEngine;



public class SO_Test
{
    
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
