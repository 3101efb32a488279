/*
 * Drives one pooled cow. StartMove activates it and runs a coroutine that tweens it through the
 * given points. At the end, Reset returns it to its start position, deactivates it and hands it
 * back to Manager's pool. A collision with an object carrying TrainController stops the walk,
 * frees rotation, spins and lifts the body and plays the death animation, and Reset follows 10
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CowController : MonoBehaviour {
    #region Fields

    private Rigidbody _rigidbody;
    private Animator _animator;
    private Collider _collider;

    private IEnumerator _movement;
    private Vector3 _startPosition;

    /// <summary>
    /// Guards CrashCow so that further train contacts during the tumble add no more force.
    /// </summary>
    private bool _isCrashed;

    private Tween _moveCow;

    #endregion

    #region Properties

    public CowManager Manager { get; set; }

    #endregion

    #region Public methods

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _animator = GetComponent<Animator>();
        _collider = GetComponent<Collider>();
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

    public void StartMove(List<Vector3> way)
    {
        gameObject.SetActive(true);
        _movement = Move(way);
        StartCoroutine(_movement);
    }

    #endregion
    #region Private methods
    private void StopMove()
    {
        StopCoroutine(_movement);
        _moveCow.Kill();
    }

    private IEnumerator Move(List<Vector3> way)
    {
        _startPosition = transform.position;

        foreach (var point in way)
        {
            _animator.SetBool("isWalking", true);
            // Each leg lasts 3 seconds whatever its length, then the cow stands for 4 seconds,
            // including at the last point before Reset.
            _moveCow = transform.DOMove(point, 3f).SetEase(Ease.Linear);
            yield return _moveCow.WaitForCompletion();

            _animator.SetBool("isWalking", false);
            yield return new WaitForSeconds(4f);
        }

        Reset();
    }

    private void CrashCow(Vector3 target)
    {
        if (_isCrashed)
        {
            return;
        }

        _isCrashed = true;
        _rigidbody.constraints = RigidbodyConstraints.None;
        StopMove();

        var delta = target - transform.position;
        var magnitude = delta.magnitude;
        var normalized = delta / magnitude;

        _rigidbody.velocity = Vector3.zero;
        // The spin axis points opposite the direction from the cow's position to the contact
        // point.
        _rigidbody.AddTorque(-normalized * 100000f, ForceMode.Impulse);
        _rigidbody.AddForce(Vector3.up * 200f, ForceMode.Force);
        _animator.SetBool("isDead", true);
        // The stopped coroutine never reaches its own Reset, so this delayed call is what returns
        // a crashed cow to the pool.
        Invoke("Reset", 10f);
    }

    private void Reset()
    {
        _isCrashed = false;

        transform.position = _startPosition;
        gameObject.SetActive(false);

        _rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        transform.eulerAngles = Vector3.zero;
        // Manager must be set before this runs; CowManager.InitPool sets it on each cow it
        // creates.
        Manager.SetPool(this);
        _animator.SetBool("isDead", false);
        _animator.SetBool("isWalking", false);
    }

    #endregion
}
