using UnityEngine;

/// <summary>
/// Moves MoveSpeed units a frame toward a way point picked at random among the children of
/// WayPointsParent, then picks another unless it should stay.
/// </summary>
public class RandomMovement : MonoBehaviour
{
    public GameObject WayPointsParent;
    public float MoveSpeed = 1;
    public bool Should_Stay_After_Reaching_Point;
    Transform WayPoint;

    private void OnEnable()
    {
        PickWayPoint();
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, WayPoint.position, MoveSpeed);
        // Parented positions are sums, so reaching a point is judged within a small distance.
        if (!Should_Stay_After_Reaching_Point && Vector3.Distance(transform.position, WayPoint.position) < 0.01f)
        {
            PickWayPoint();
        }
    }

    void PickWayPoint()
    {
        var wayPoints = WayPointsParent.transform;
        WayPoint = wayPoints.GetChild(Random.Range(0, wayPoints.childCount));
    }
}
