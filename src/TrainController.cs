/*
 * Drives one train across a level. PlaceTrain takes a TrainWay, lets it pick its rails, puts the
 * train at the first waypoint and builds a string of wagons from GameController's shared pool;
 * Update then moves the train toward each waypoint in turn. At the last waypoint the train is
 * parked off the map, the way is released, OnTrainMoveEnded is raised and the wagons go back to
 * the pool. A physical hit on a car raises an event and ends the game.
 */
using System.Collections.Generic;
using UnityEngine;
public class TrainController : MonoBehaviour
{

    public delegate void MoveEnded(TrainController _train);
    public delegate void TrainHitCar(TrainController _train,CarEngine _car);
    public static event MoveEnded OnTrainMoveEnded;
    public static event TrainHitCar OnTrainHitCarCollision;
    public static event TrainHitCar OnTrainHitCarTrigger;

    public TrainWay currentWayPath;
    public WayPoint currentWayPoint;
    /// <summary>
    /// Index into the current rails' waypoint list; PlaceTrain resets it to 0.
    /// </summary>
    public int currectNode;

    [HideInInspector]
    public Vector3 contactPoint;

    /// <summary>
    /// Cleared by PlaceTrain and set again when the run reaches its last waypoint.
    /// </summary>
    public bool isCarFree = true;
    public float speed = 1;

    [HideInInspector]
    public List<TrainVagonPos> list_TrainVagonPos = new List<TrainVagonPos>();
    public List<Vagon.VagonType> list_possibleVagonTypes = new List<Vagon.VagonType>();

    public bool isHasStar;
    ExtraStar extraStar;
    Transform startVagonPos;

    /// <summary>
    /// Children are matched in this order, so a child named Star is taken as the star even if it
    /// also has a TrainVagonPos. An ExtraStar child is required, because it is used without a check
    /// when isHasStar is off.
    /// </summary>
    void Awake()
    {
        foreach(Transform _child in GetComponentsInChildren<Transform>( true))
        {
            if(_child.name == "Star")
            {
                extraStar = _child.GetComponent<ExtraStar>();
            }
            else if (_child.GetComponent<TrainVagonPos>())
            {
                list_TrainVagonPos.Add(_child.GetComponent<TrainVagonPos>());
            }
            else if(_child.name == "startVagonPos")
            {
                startVagonPos = _child;
            }
        }
        if( ! isHasStar)
        {
            extraStar.ForbidStar();
        }

        foreach( TrainVagonPos _vagonPos in list_TrainVagonPos)
        {
            _vagonPos.posNumber = StaticParams.GetNumberFromName(_vagonPos.name);
        }
        // Slots are numbered from their "(n)" names and sorted ascending, so CraftTrain fills and
        // spaces them front to back.
        list_TrainVagonPos.Sort((TrainVagonPos us1, TrainVagonPos us2) => us1.posNumber.CompareTo(us2.posNumber));
    }

    void Start()
    {
        if (StaticParams.isSound)
        {
            string[] _trainSounds = {"train1","train2", "train3", "train4"};
            // One of four train clips is chosen at random, only once, and only if sound is on when
            // the train starts.
            GetComponent<AudioSource>().clip = SoundEffectsController.SelectSingle(_trainSounds[Random.Range(0,_trainSounds.Length)]);
            GetComponent<AudioSource>().Play();
        }
    }

    void Update()
    {
        
        CheckWaypointDistance();
    }

    void CheckWaypointDistance()
    {
        if(currentWayPath != null)
        {
            // Within 1.5 units of the current node, the train either finishes or switches to the
            // next node.
            if (Vector3.Distance(transform.position, currentWayPath.currentRailsMainParams.list_WayPoints[currectNode].transform.position) < 1.5f)
            {

                if (currectNode == currentWayPath.currentRailsMainParams.list_WayPoints.Count -1 )
                {
                    isCarFree = true;
                    transform.position = new Vector3(-900, 0, -900);
                    transform.localRotation = Quaternion.Euler(Vector3.zero);
                    currentWayPath.isWayBusy = false;
                    

                    // The event is raised while currentWayPath is still set, so handlers can read
                    // which way finished; it is cleared only afterwards.
                    if(OnTrainMoveEnded != null)
                    {
                        OnTrainMoveEnded(this);
                    }
                    currentWayPath = null;

                    UnCraftTrain();
                    return;

                }
                else
                { 
                    currectNode++;
                }
            }
            
            if(currentWayPath != null)
            {
                currentWayPoint = currentWayPath.currentRailsMainParams.list_WayPoints[currectNode];
            }
            // Moves at speed units per second toward the waypoint's x and z, with y held at 0.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3( currentWayPoint.transform.position.x,0,currentWayPoint.transform.position.z), Time.deltaTime * speed);

        }
    }

    /// <summary>
    /// ShuffleDirection must run first, because it selects the currentRailsMainParams whose
    /// waypoints are read next. The way needs at least two waypoints, since the train faces the
    /// second.
    /// </summary>
    internal void PlaceTrain(TrainWay _way, float _speed)
    {
        speed = _speed;
        currectNode = 0;
        _way.ShuffleDirection();

        transform.position = new Vector3(_way.currentRailsMainParams.list_WayPoints[0].transform.position.x,0, _way.currentRailsMainParams.list_WayPoints[0].transform.position.z);

        transform.LookAt(_way.currentRailsMainParams.list_WayPoints[1].transform);
        isCarFree = false;
        _way.isWayBusy = true;
        currentWayPath = _way;

        CraftTrain();

    }

    private void CraftTrain()
    {
        // One wagon type is used for the whole train: the first element that Shuffle returns.
        Vagon.VagonType _vagonType = list_possibleVagonTypes.Shuffle()[0];

        // _delta is the running z offset along the train. Example: with a start at 2, a wagon with
        // deltaStepZ 1 and its border at 3 puts its slot at 3 and moves _delta to 6, and the next
        // such wagon's slot lands at 7.
        float _delta = startVagonPos.localPosition.z;

        foreach (TrainVagonPos _pos in list_TrainVagonPos)
        {
            
            foreach(Vagon _vag in  GameController.instance.list_Vagons.Shuffle())
            {
                // Takes the first free wagon of that type; if none is left, the slot stays empty,
                // keeps its old position, and _delta does not advance.
                if( ! _vag.isBusyNow && _vagonType == _vag.currentVagonType)
                {
                    _vag.isBusyNow = true;

                    _pos.currentVagon = _vag;

                    _vag.transform.parent = _pos.transform;
                    _vag.transform.localPosition = Vector3.zero;
                    _vag.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    _delta += _vag.deltaStepZ;
                    _pos.transform.localPosition = new Vector3(0, 0, _delta);
                    _delta += _vag.LastVagonBorder.localPosition.z;

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Hands every wagon back to the pool through SetMeFree and empties the slots for the next
    /// PlaceTrain.
    /// </summary>
    void UnCraftTrain()
    {
        foreach (TrainVagonPos _pos in list_TrainVagonPos)
        {
            if(_pos.currentVagon)
            {
                _pos.currentVagon.SetMeFree();
            }
            if(_pos.currentVagon)
            {
                _pos.currentVagon = null;
            }
        }
    }







    /// <summary>
    /// Listeners hear the hit first, then GameOver runs, then the car is pushed from the first
    /// contact point, whose position is also kept in contactPoint.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (collision.collider && collision.collider.transform.root.GetComponent<CarEngine>())
        {
            CarEngine _car = collision.collider.transform.root.GetComponent<CarEngine>();
            OnTrainHitCarCollision(this,_car);

            GameController.instance.GameOver();

            _car.RigidHitCar(collision.contacts[0].point);

            contactPoint = collision.contacts[0].point;
        }
    }


    /// <summary>
    /// Trigger contact only raises OnTrainHitCarTrigger; unlike a collision, it does not end the
    /// game.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other && other.transform.root.GetComponent<CarEngine>())
        {
            CarEngine _car = other.transform.root.GetComponent<CarEngine>();
            OnTrainHitCarTrigger(this,_car);
        }
    }


    public void RestartExtraStar()
    {
        extraStar.ShowStar();
    }

    public void HideExtraStar()
    {
        extraStar.HideStar();
    }

}
