/*
 * Drives a standalone cow that patrols MovePoints forward and back forever, turning 180 degrees at
 * each end. A collision with an object carrying TrainController stops the patrol, spreads a blood
 * decal, spins and lifts the body and plays a death sound. Ten seconds later Reset puts the cow
 * back at its start, deactivated. Two seconds after that, ResetMove reactivates it and starts a
 * fresh patrol.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;

public class SingleCowController : MonoBehaviour {

    public GameObject BloodDecal;

    /// <summary>
    /// One decal instance, made in Start and reused by each crash.
    /// </summary>
    GameObject _bloodDecal;

    public List<Transform> MovePoints;
    private List<Vector3> _movePoints;

    private Rigidbody _rigidbody;
    private Animator _animator;

    private IEnumerator _movement;
    private Vector3 _startPosition;

    private bool _isCrashed;
    private Tween _moveCow;

    private ParticleSystem _bloodParticle;
    bool _isDrawBlood=false;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _animator = GetComponent<Animator>();
    }

    private void Start()
    {
        Physics.IgnoreLayerCollision(8, 9, true);
        _startPosition = transform.position;
        ResetMove();
        // With the centre of mass at the local origin, the crash torque spins the body about that
        // point.
        _rigidbody.centerOfMass = Vector3.zero;

        // Created without a parent, in world space, so the decal stays where it was placed while
        // the cow moves.
        _bloodDecal = Instantiate(BloodDecal, null, true);
        _bloodDecal.SetActive(false);
    }

    private IEnumerator Move(List<Vector3> positions)
    {
        int index;

        while (true)
        {
            // Starting at index 1 treats the first point as where the cow already stands. With
            // points A, B, C it walks to B and C, turns, walks back to B and A, turns, and
            // repeats; each leg takes 2 to 3 seconds and each stop 2 to 4.
            for (index = 1; index < positions.Count; index++)
            {
                _animator.SetBool("isWalking", true);
                _moveCow = transform.DOMove(positions[index], Random.Range(2f, 3f)).SetEase(Ease.Linear);
                yield return _moveCow.WaitForCompletion();

                _animator.SetBool("isWalking", false);
                yield return new WaitForSeconds(Random.Range(2f, 4f));
            }

            transform.localEulerAngles += new Vector3(0, 180, 0);

            for (index = positions.Count - 2; index >= 0; index--)
            {
                _animator.SetBool("isWalking", true);
                _moveCow = transform.DOMove(positions[index], Random.Range(2f, 3f)).SetEase(Ease.Linear);
                yield return _moveCow.WaitForCompletion();

                _animator.SetBool("isWalking", false);
                yield return new WaitForSeconds(Random.Range(2f, 4f));
            }

            transform.localEulerAngles += new Vector3(0, 180, 0);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        print("Collision with: " + collision.gameObject.name);

        var train = collision.transform.GetComponent<TrainController>();

        if (train != null)
        {
            CrashCow(collision.contacts[0].point);
        }
    }

    private void StopMove()
    {
        StopCoroutine(_movement);
        _moveCow.Kill();
    }

    private void CrashCow(Vector3 target)
    { 
        if (_isCrashed)
        {
            return;
        }

        _isCrashed = true;

        StartCoroutine(Blood());

        _rigidbody.constraints = RigidbodyConstraints.None;
        StopMove();

        var delta = target - transform.position;
        var magnitude = delta.magnitude;
        var normalized = delta / magnitude;

        _rigidbody.velocity = Vector3.zero;
        _rigidbody.AddTorque(-normalized * 100000f, ForceMode.Impulse);
        _rigidbody.AddForce(Vector3.up * 200f, ForceMode.Force);
        _animator.SetBool("isDead", true);
        Invoke("Reset", 10f);
        // The integer Range excludes its upper bound, so this picks cow_dies1 to cow_dies3, and
        // ResetMove likewise picks cow1 to cow4.
        OBTAVEL.AudioController.PlaySound("cow_dies"+Random.Range(1, 4));
    }

    private void Reset()
    {
        _isCrashed = false;

        transform.position = _startPosition;
        gameObject.SetActive(false);

        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        // This clears the 180-degree turns, so after a crash the patrol restarts from the first
        // leg facing zero rotation.
        transform.eulerAngles = Vector3.zero;

        _animator.SetBool("isDead", false);
        _animator.SetBool("isWalking", false);
        Invoke("ResetMove", 2f);
    }

    private void ResetMove()
    {
        OBTAVEL.AudioController.PlaySound("cow" + Random.Range(1, 5));
        gameObject.SetActive(true);
        
        _movement = Move(MovePoints.Select((value => value.position)).ToList());
        StartCoroutine(_movement);
    }

    IEnumerator Blood()
    {
        _bloodDecal.SetActive(true);
        _bloodDecal.transform.position = transform.position;
        _bloodDecal.transform.localScale = Vector3.zero;

        yield return _bloodDecal.transform.DOScale(new Vector3(10f,10f,10f),0.5f).WaitForCompletion();
        

        yield return new WaitForSeconds(5);

        // The decal has grown to scale 10 in half a second and stayed 5 seconds. This 3-second
        // shrink is not waited on, so it runs by itself and ends about 8.5 seconds after the
        // crash, before Reset at 10.
        yield return _bloodDecal.transform.DOScale(Vector3.zero,3);
    }
}
