/*
 * Keeps a queue of five cows built from CowPrefab. From 2.5 seconds after Start and then every 9
 * seconds, it sends the next queued cow along the Way path. Cows rejoin the queue through SetPool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CowManager : MonoBehaviour {

    public GameObject CowPrefab;
    public List<Transform> Way;
    private List<Vector3> _way;
    private Queue<CowController> Pool;

    #region MonoBehaviour

    private void Start()
    {
        // Positions are read once, so moving the Way transforms later does not change the path.
        _way = Way.Select(value => value.position).ToList();
        InitPool();
        InvokeRepeating("NextCow",2.5f, 9f);
        Physics.IgnoreLayerCollision(8, 9, true);
    }

    #endregion

    #region Public methods

    private void InitPool(int countOfCow = 5)
    {
        Pool = new Queue<CowController>();

        for (var i = 0; i < countOfCow; i++)
        {
            var obj = Instantiate(CowPrefab).GetComponent<CowController>();
            Pool.Enqueue(obj);
            obj.Manager = this;
        }
    }

    public void SetPool(CowController cow)
    {
        Pool.Enqueue(cow);
    }

    #endregion

    #region Private methods

    private void NextCow()
    {
        // When every cow is out, this tick is skipped.
        if(Pool.Count > 0)
            Pool.Dequeue().StartMove(_way);
    }

    #endregion
}
