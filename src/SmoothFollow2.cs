/*
 * Each LateUpdate, moves and turns the object it sits on toward a target transform, after other
 * scripts have moved the target that frame. SetLookAtObjectTarget finds the target by object name
 * and sets the follow modes and speed; until then LateUpdate does nothing. The static instance is
 * the last one to wake.
 */
using UnityEngine;

/// <summary>
/// Camera that follows a look point found by name, snapping to it or easing towards it.
/// </summary>
public class SmoothFollow2 : MonoBehaviour
{
    public enum LookAtObjectFollowType
    {
        hardEqualPosition,
        lerpPosition
    }

    public enum LookAtRotationFollowType
    {
        lerpRotation,
        hardEqualRot
    }

    public static SmoothFollow2 instance;

    Transform target;
    LookAtObjectFollowType positionType;
    LookAtRotationFollowType rotationType;
    float speed;

    void Awake()
    {
        instance = this;
    }

    public void SetLookAtObjectTarget(string _name, LookAtObjectFollowType _positionType, LookAtRotationFollowType _rotationType, float _speed)
    {
        target = GameObject.Find(_name).transform;
        positionType = _positionType;
        rotationType = _rotationType;
        speed = _speed;
    }

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }

        if (positionType == LookAtObjectFollowType.hardEqualPosition)
            transform.position = target.position;
        else
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);

        if (rotationType == LookAtRotationFollowType.hardEqualRot)
            transform.rotation = target.rotation;
        else
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * speed);
    }
}
