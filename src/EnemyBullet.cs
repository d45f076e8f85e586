using UnityEngine;

/// <summary>
/// An enemy bullet: flies BulletSpeed units a second down the screen, or, for a mini-boss, toward
/// its TargetPos once it may fire.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public float BulletSpeed = 20;
    public Vector3 TargetPos;
    public bool isChotaDon;
    public bool CanFire;
    Vector3 direction = Vector3.back;

    public void AssignDirection()
    {
        direction = (TargetPos - transform.position).normalized;
    }

    private void Update()
    {
        if (CanFire || !isChotaDon)
        {
            transform.position += direction * BulletSpeed * Time.deltaTime;
        }
    }
}
