/*
 * Destroys its own GameObject delayTime seconds after Start, two seconds unless set otherwise.
 */
using UnityEngine;
public class AutoDestory : MonoBehaviour
{
		public float delayTime = 2f;
		// Use this for initialization
		void Start ()
		{
				GameObject.Destroy (gameObject, delayTime);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
