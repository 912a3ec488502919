using UnityEngine;

/// <summary>
/// Moves this object along its waypoints at speed units a second while enabled; speed 0 stops it.
/// </summary>
public class FollowPath : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed;
    int currentPoint;

    void Update()
    {
        if (currentPoint < waypoints.Length)
        {
            transform.position = Vector3.MoveTowards(transform.position, waypoints[currentPoint].position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[currentPoint].position) < 0.01f)
            {
                currentPoint++;
            }
        }
    }
}
