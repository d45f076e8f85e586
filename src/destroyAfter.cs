using UnityEngine;

/// <summary>
/// Destroys its object, and the children with it, secondsToDestroy seconds after it starts.
/// </summary>
public class destroyAfter : MonoBehaviour
{
    public float secondsToDestroy = 5;
    float startTime;

    private void Start()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        // Read every frame, so a value that another script's Start sets still counts.
        if (Time.time - startTime >= secondsToDestroy)
        {
            Destroy(gameObject);
        }
    }
}
