using UnityEngine;

/// <summary>
/// Moves its object straight down the screen, toward the player.
/// </summary>
public class MoveDown : MonoBehaviour
{
    float Speed = 10;

    private void Update()
    {
        transform.position += Vector3.back * Speed * Time.deltaTime;
    }
}
