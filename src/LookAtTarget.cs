/*
 * Each frame eases a lagging aim point toward the target by deltaTime times speed, then turns to
 * face it.
 */
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{

    [SerializeField]
    private Transform _target;
    Vector3 _lookAtTarget;
    [SerializeField]
    private float _speed = 0.5f;

    void Update()
    {
        _lookAtTarget = Vector3.Lerp(_lookAtTarget, _target.position, Time.deltaTime * _speed);

        transform.LookAt(_lookAtTarget);
    }
}
