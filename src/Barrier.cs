using UnityEngine;

/// <summary>
/// A barrier across a road: a tap opens or closes it, and cars stop in front of it unless it is
/// open.
/// </summary>
public class Barrier : MonoBehaviour
{
    public enum BarrierState
    {
        Open,
        Closed
    }

    public BarrierState currentBarrierState = BarrierState.Closed;

    public void HitBarrier()
    {
        LockUnlockBarier();
    }

    public void LockUnlockBarier()
    {
        currentBarrierState = currentBarrierState == BarrierState.Open ? BarrierState.Closed : BarrierState.Open;
    }
}
