/*
 * A pooled wagon. TrainController claims it through isBusyNow and spaces it using deltaStepZ and
 * the LastVagonBorder child found in Awake. SetMeFree returns it to freeVagonHolder and parks it
 * far off the map.
 */
using UnityEngine;

public class Vagon : MonoBehaviour {

    public enum VagonType
    {
        classicGoods,
        classicPassanger,
        cartoonGoods,
        cartoonPassanger,
        cartoonElectro
    }

    public VagonType currentVagonType;

    public bool isBusyNow = false;

    public float deltaStepZ;

    [HideInInspector]
    public Transform LastVagonBorder;

    [HideInInspector]
    public Transform freeVagonHolder;

    void Awake()
    {
        LastVagonBorder = transform.Find("LastVagonBorder");
    }

    public void SetMeFree()
    {
        isBusyNow = false;
        transform.parent = freeVagonHolder;
        transform.position = new Vector3(-10000,0,-10000);
    }
}
