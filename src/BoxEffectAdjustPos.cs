using UnityEngine;

public class BoxEffectAdjustPos : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = new Vector3(0.0444f, -0.1302f, -0.0040f);
    }
}
