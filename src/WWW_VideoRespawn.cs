/*
 * Start waits 0.04 seconds and ends, and Update does nothing each frame.
 */
using UnityEngine;
using System.Collections;

public class WWW_VideoRespawn : MonoBehaviour
{

		// Use this for initialization
		IEnumerator Start ()
		{
        yield return new WaitForSeconds(0.04f);
		}

		// Update is called once per frame
		void Update ()
		{
    }
}
