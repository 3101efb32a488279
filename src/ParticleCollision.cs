/*
 * Spawns a BloodDecal at the position of each object hit by particles from this object, skipping
 * positions that have already received one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
	public GameObject BloodDecal;

    List<Vector3> _collisionPositions;



	void Start ()
	{
		 _collisionPositions = new List<Vector3>();
	}
	
	void OnParticleCollision(GameObject other)
	{
        Vector3 hitPosition = other.gameObject.transform.position;
        // This is an exact Vector3 match, and the list only ever grows.
        if (!_collisionPositions.Contains(hitPosition))
        {
            print("Position " + hitPosition);
            _collisionPositions.Add(hitPosition);

            var decal = Instantiate(BloodDecal, transform);
            decal.transform.position = hitPosition;
        }
    }
}
