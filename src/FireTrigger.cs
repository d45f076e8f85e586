/*
 * A component with empty Start and Update hooks; it runs no code itself.
 */
using UnityEngine;

public class FireTrigger : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
