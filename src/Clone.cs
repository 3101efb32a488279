/*
 * On each Q press, spawns count copies of src under src's parent, lined up along local x in steps
 * of 2.
 */
using UnityEngine;

public class Clone : MonoBehaviour {
    public int count = 50;
    public GameObject src;
    private float already = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log("DUPL");
            for (int i = 0; i < count; i++)
            {
                GameObject obj = Instantiate(src);
                obj.name = src.name + "_"+i;
                obj.transform.parent = src.transform.transform.parent;
                obj.transform.localPosition= src.transform.localPosition;
                // already carries over between presses: with count 50 the first press places x = 0
                // to 98 and the next starts at 100, while y and z copy src.
                obj.transform.localPosition = new Vector3(already, obj.transform.localPosition.y, obj.transform.localPosition.z);
                already += 2;
            }
        }
    }
}
