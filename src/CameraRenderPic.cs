/*
 * Renders a child camera named Camera into a 512 by 512 RenderTexture that is shown on an NGUI
 * UITexture, optionally plays an animator state, and can move the object along its up axis every
 * frame. SetTexture replaces any earlier RenderTexture and enables the camera, and a
 * GameType.STARUP event disables the camera and drops the texture.
 */
using UnityEngine;

public class CameraRenderPic : MonoBehaviour
{
		private Camera m_Cam;
		private UITexture m_Texture;
	
		private RenderTexture _tex;
		public Animator animator;
		public string aniName;
		public bool canMove;
		private float pTime;
		private int moveType;
		public float moveSpeed=10;
    void Awake ()
		{
				// Find returns null when the child is missing, so GetComponent then throws and
				// Awake stops before the listener is added.
				m_Cam = transform.Find ("Camera").GetComponent<Camera> ();
				m_Cam.depth = -2;
				EventDispatcher.Instance.AddListenerTrigger (EventNameList.OnRefreshGameType, OnRefreshGameType);
		}

		void OnDestroy ()
		{
				EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.OnRefreshGameType, OnRefreshGameType);
		}

		private void OnRefreshGameType (object mValue)
		{
				GameType mType = (GameType)mValue;
				switch (mType) {
				case GameType.STARUP:
						m_Cam.enabled = false;
						if (m_Texture != null) {
								m_Texture.mainTexture = null;
								DestroyObject (_tex);
						}
						_tex = null;
						break;
				default:
						break;
				}
	
		}
		/// <summary>
		/// 设置相机要射的rendTexture的UITexture
		/// </summary>
		/// <param name="mTex"></param>
		public void SetTexture (UITexture mTex, int mIndex)
		{
				m_Texture = mTex;
				if (null != m_Cam && null != m_Texture) {
						if (null != _tex) {
								DestroyObject (_tex);
								_tex = null;
						}
						if (null == _tex) {
								m_Cam.depth = -2f;
								_tex = new RenderTexture (512, 512,32);
								m_Cam.targetTexture = _tex;
								m_Texture.mainTexture = _tex;
								m_Cam.enabled = true;
						}
				}
		if (animator != null && !string.IsNullOrEmpty (aniName)) {
			animator.Play (aniName);
		}
		}

		void LateUpdate ()
		{
		if (canMove) {
			// smoothDeltaTime makes moveSpeed a distance per second, so 10 moves about 10 units
			// along up each second.
			transform.position += transform.up * moveSpeed * Time.smoothDeltaTime;
		}
		
		}
}
