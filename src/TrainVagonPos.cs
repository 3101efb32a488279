/*
 * Train wagon slot; TrainController numbers, sorts and fills it.
 */
using UnityEngine;

public class TrainVagonPos : MonoBehaviour {

    [Header("Задаётся из TrainController")]
    public int posNumber;

    public Vagon currentVagon;

}
