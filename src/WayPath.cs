/*
 * Holds one path for cars: Awake collects its child waypoints in numeric order and its start
 * positions, and the editor draws the path with gizmos. Cars join through SetCarInWay and leave
 * when they fire the static CarEngine.OnMoveEnded event, which the path hears only while enabled.
 * GetFreeStartPos and CheckIsCarOnSimilarWay let callers pick a start spot and test whether a car
 * is on an adjacent path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WayPath : MonoBehaviour
{
    /// <summary>
    /// Gizmo color for the unselected path; the selected path draws in red.
    /// </summary>
    public Color lineColor;

    private List<Transform> nodes = new List<Transform>();

    /// <summary>
    /// When true, the gizmo also joins the last waypoint back to the first.
    /// </summary>
    public bool isCircle = false;

    public List<WayPoint> list_WayPoints = new List<WayPoint>();
    public int wayPriority;

    public List<StartPosParams> list_StartPosParams = new List<StartPosParams>();
    public class StartPosParams
    {
        public Transform pos;
        public bool isBusy;
    }

    public bool isTrainWayBusyNow = false;

    public List<CarEngine> list_currentCars = new List<CarEngine>();

    [Header("Смежные пути одного направления")]
    public List<WayPath> list_SimilarWays = new List<WayPath>();

    private void Awake()
    {
        WayPoint[] points = GetComponentsInChildren<WayPoint>();
        
        for (int p = 0; p < points.Length; p++)
        {
            // Takes the text after the first '(' in the name, so 'WayPoint (3)' gives '3)' and
            // then 3; a name with no '(' keeps the whole name, fails to parse and sets pointNumber
            // to 0.
            string chars = points[p].name.Substring(points[p].name.IndexOf("(") + 1);
            chars = chars.Replace(")", string.Empty);
            int.TryParse(chars, out points[p].pointNumber);
            list_WayPoints.Add(points[p]);
        }

        // Order follows the parsed numbers, not the hierarchy, so '(10)' comes after '(9)';
        // List.Sort is unstable, so points with equal numbers may come out in any order.
        list_WayPoints.Sort(delegate (WayPoint us1, WayPoint us2)
        {
            return us1.pointNumber.CompareTo(us2.pointNumber);
        });

        // The search includes this object's own transform, so any transform whose name contains
        // 'StartPos' becomes a start position, in hierarchy order.
        Transform[] startPos = GetComponentsInChildren<Transform>();
        for (int i = 0; i < startPos.Length; i++)
        {
            if (startPos[i].name.Contains("StartPos"))
            {
                StartPosParams spp = new StartPosParams();
                spp.pos = startPos[i];
                list_StartPosParams.Add(spp);
            }
        }
    }

    void Start()
    {

    }

    private void OnEnable()
    {
        // The event is static, so every enabled path hears every car finishing; Remove does
        // nothing for a car this path never registered.
        CarEngine.OnMoveEnded += CarEngine_OnMoveEnded;
    }

    private void OnDisable()
    {
        CarEngine.OnMoveEnded -= CarEngine_OnMoveEnded;
    }

    private void CarEngine_OnMoveEnded(CarEngine _car)
    {
        list_currentCars.Remove(_car);
    }

    public void SetCarInWay(CarEngine _car)
    {
        list_currentCars.Add(_car);
    }

    //
    // Full drawing way
    //
    private void OnDrawGizmos()
    {
        Gizmos.color = lineColor;

        // Nodes are taken in hierarchy order and by name, unlike list_WayPoints, which is sorted
        // by pointNumber.
        var points = new List<Transform>(GetComponentsInChildren<Transform>().Where(item => item.name.Contains("WayPoint")));
        nodes = new List<Transform>();
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != transform)
                nodes.Add(points[i]);
        }

        // Open path: each line runs from the previous node, and the first node gets no sphere.
        if (!isCircle)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Vector3 pos = nodes[i].position;
                Vector3 prev = Vector3.zero;
                if (i > 0)
                {
                    prev = nodes[i - 1].position;
                    Gizmos.DrawLine(prev, pos);
                    Gizmos.DrawWireSphere(pos, 0.3f);
                }
            }
        }
        else
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Vector3 pos = nodes[i].position;
                Vector3 prev = Vector3.zero;
                if (i > 0)
                {
                    prev = nodes[i - 1].position;
                }
                else if (i == 0 && nodes.Count > 1)
                {
                    // Closes the loop: the first node connects back from the last one.
                    prev = nodes[nodes.Count - 1].position;
                }

                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.3f);
            }
        }

    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        var points = new List<Transform>(GetComponentsInChildren<Transform>().Where(item => item.name.Contains("WayPoint")));
        nodes = new List<Transform>();
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != transform)
                nodes.Add(points[i]);
        }

        if (!isCircle)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Vector3 pos = nodes[i].position;
                Vector3 prev = Vector3.zero;
                if (i > 0)
                {
                    prev = nodes[i - 1].position;
                    Gizmos.DrawLine(prev, pos);
                    Gizmos.DrawWireSphere(pos, 0.3f);
                }
            }
        }
        else
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Vector3 pos = nodes[i].position;
                Vector3 prev = Vector3.zero;
                if (i > 0)
                {
                    prev = nodes[i - 1].position;
                }
                else if (i == 0 && nodes.Count > 1)
                {
                    prev = nodes[nodes.Count - 1].position;
                }

                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.3f);
            }
        }

    }



    public Vector3 GetFreeStartPos()
    {
        foreach (StartPosParams element in list_StartPosParams)
        {
            bool isBusy = false;
            // A start position counts as taken when any car is within 5 units; for example, a car
            // 4 units away rejects it and the next one is checked. The isBusy field is not
            // consulted here.
            foreach (CarEngine car in GameController.instance.list_Cars)
            {
                if (Vector3.Distance(element.pos.position, car.transform.position) < 5f)
                {
                    isBusy = true;
                }
            }
            if (isBusy == false)
            {
                return element.pos.position;
            }
        }
        Debug.LogWarning("НЕТ СВОБОДНОЙ СТАРТОВОЙ ТОЧКИ " + name);
        // Vector3.zero signals that every start position was taken, or that there are none.
        return Vector3.zero;
    }

    IEnumerator SetStartPosFree(StartPosParams _spp)
    {
        yield return new WaitForSeconds(6);
        _spp.isBusy = false;
    }

    public bool CheckIsCarOnSimilarWay(CarEngine _car)
    {
        for (int i = 0; i < list_SimilarWays.Count; i++)
        {
            // Compares object references, so only paths placed in list_SimilarWays count, not this
            // path itself.
            if (list_SimilarWays[i] == _car.currentWayPath)
            {
                return true;
            }
        }

        return false;
    }
}
