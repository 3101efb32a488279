using UnityEngine;

/// <summary>
/// A pooled car: placed on a free start spot of a way, it drives the way's waypoints at their
/// speeds, stops behind a car or a closed barrier, and goes back to the pool at the way's end.
/// </summary>
public class CarEngine : MonoBehaviour
{
    public delegate void CarEvent(CarEngine _car);
    public static event CarEvent OnMoveEnded;
    public static event CarEvent OnCarStarAdd;

    public bool isCarFree = true;
    public WayPath currentWayPath;
    public bool isCarOnIntersection;
    public float carSensorLenght = 5f;

    int currentNode;
    bool isBraking;
    bool isHit;

    public void PlaceCar(WayPath _way)
    {
        Vector3 startPos = _way.GetFreeStartPos();
        // Every start spot is taken: the car stays in the pool.
        if (startPos == Vector3.zero)
        {
            return;
        }

        NullParams();
        isCarFree = false;
        currentWayPath = _way;
        transform.position = startPos;
        transform.LookAt(_way.list_WayPoints[0].transform);
        _way.SetCarInWay(this);
    }

    public void MakeMeBraking(bool _isBraking)
    {
        isBraking = _isBraking;
    }

    void Update()
    {
        if (isCarFree || isHit || isBraking || IsObstacleAhead())
        {
            return;
        }

        WayPoint point = currentWayPath.list_WayPoints[currentNode];
        transform.position = Vector3.MoveTowards(transform.position, point.transform.position, point.maxSpeed * Time.deltaTime);

        if (transform.position == point.transform.position)
        {
            currentNode++;
            if (currentNode == currentWayPath.list_WayPoints.Count)
            {
                WayEnded();
                return;
            }
        }
        transform.LookAt(currentWayPath.list_WayPoints[currentNode].transform);
    }

    /// <summary>
    /// A car ahead counts only off an intersection, where the intersection decides who drives.
    /// </summary>
    bool IsObstacleAhead()
    {
        foreach (RaycastHit hit in Physics.RaycastAll(transform.position + Vector3.up * 0.5f, transform.forward, carSensorLenght))
        {
            Transform root = hit.collider.transform.root;
            if (root == transform)
            {
                continue;
            }
            Barrier barrier = root.GetComponent<Barrier>();
            if ((barrier && barrier.currentBarrierState != Barrier.BarrierState.Open) || (root.GetComponent<CarEngine>() && !isCarOnIntersection))
            {
                return true;
            }
        }
        return false;
    }

    void WayEnded()
    {
        if (GameController.instance.currentGameState == GameController.GameState.gameGoing && OnCarStarAdd != null)
        {
            OnCarStarAdd(this);
        }
        GameController.instance.CarPassed();

        NullParams();
        FinishWayEnded();
    }

    /// <summary>
    /// Hit by a train: the car stops driving and is pushed away from the contact point.
    /// </summary>
    public void RigidHitCar(Vector3 _point)
    {
        isHit = true;
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = false;
            rb.velocity = Vector3.zero;
            rb.AddForce(((transform.position - _point).normalized + Vector3.up) * 20f, ForceMode.Impulse);
        }
    }

    public void NullParams()
    {
        currentNode = 0;
        isBraking = false;
        isHit = false;
        isCarOnIntersection = false;
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = true;
        }
    }

    public void FinishWayEnded()
    {
        isCarFree = true;
        currentWayPath = null;
        // Away from where the pooled trains wait, so a free car never touches a train.
        transform.position = new Vector3(30000, 0, 30000);
        transform.rotation = Quaternion.identity;

        if (OnMoveEnded != null)
        {
            OnMoveEnded(this);
        }
    }
}
