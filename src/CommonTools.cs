/*
 * Caps Time.deltaTime at 0.05 seconds: a 0.2-second frame returns 0.05, and a 0.016-second frame
 * is unchanged.
 */
using UnityEngine;

public class CommonTools : MonoBehaviour {


    public static float GetDeltaTime_Adjust()
    {
        float deltaTime = Time.deltaTime;
        if (deltaTime > 0.05f)
        {
            deltaTime = 0.05f;
        }
        return deltaTime;
    }
	
}
