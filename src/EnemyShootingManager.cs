/*
 * Declares a component whose Start and Update hooks run no code.
 */
using UnityEngine;

public class EnemyShootingManager : MonoBehaviour
{
    private void Start()
    {

    }
    private void Update()
    {
        
    }
}
