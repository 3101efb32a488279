/*
 * Data a path node carries; WayPath sets pointNumber from the object's name.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
    public int pointNumber;

    public float brakeDelay;

    public bool isObstacleAvoidAllowed;

    public float maxSpeed;
}
