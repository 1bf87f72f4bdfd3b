/*
 * Plays a burst of flying items under the NGUI root. Load moves the object to the start point and
 * starts Clone, which spawns num copies of the hidden template pre, one every 0.02 seconds, each
 * following a short random arc for 0.5 seconds. FlyToEnd then flies each copy to endPos in another
 * 0.5 seconds and destroys it. One second after the last spawn a coin or diamond sound plays, and
 * the whole object is destroyed one second later.
 */
using UnityEngine;
using System.Collections;

public class CloneAndFlyEffect : MonoBehaviour
{
		//要克隆的预设
    	public GameObject pre;
		//起始和结束点
		Vector3 startPos;
		Vector3 endPos;
		FlyEffType flyType;
		public void Load(Vector3 _startPos,Vector3 _endPos,int _num,FlyEffType flyType_)
		{
		transform.SetParent(GameLauncher.instance.m_uiRoot.transform);
		transform.localScale = Vector3.one;
		transform.position = _startPos;
		gameObject.SetActive(true);
				startPos = _startPos;
				endPos = _endPos;
				num = _num;
				flyType = flyType_;

				StartCoroutine(Clone());
		}
		/// <summary>
		/// A default count that every Load call replaces before Clone reads it.
		/// </summary>
		int num = 10;

		IEnumerator Clone()
		{
				pre.SetActive(false);
				float arcOffset = 0.1f;
				float spawnSpread = 80.0f;

				for (int i = 0; i < num; ++i)
				{
						yield return new WaitForSeconds(0.02f);
						GameObject obj = Instantiate(pre);
						obj.transform.SetParent(transform);
						obj.transform.localPosition = new Vector3(Random.Range(-spawnSpread, spawnSpread), Random.Range(0, spawnSpread), 0);
						obj.transform.localScale = Vector3.one;
						obj.SetActive(true);
						// v1 rises a random 0.05 to 0.1 world units with a sideways shift of up to
						// 0.1, and v2 goes the same distance sideways again at the starting
						// height, so each arc lands level with where it began.
						Vector3 v1 = new Vector3(obj.transform.position.x + Random.Range(-arcOffset, arcOffset), obj.transform.position.y + Random.Range(0.5f * arcOffset, arcOffset), obj.transform.position.z);
						Vector3 v2 = new Vector3(v1.x + (v1.x - obj.transform.position.x), obj.transform.position.y, obj.transform.position.z);
						Vector3[] path = { obj.transform.position, v1, v2 };
						iTween.MoveTo(obj, iTween.Hash("path", path, "time", 0.5f, "easetype", iTween.EaseType.linear));
						StartCoroutine(FlyToEnd(obj));
				}
				yield return new WaitForSeconds(1.0f);
    if (flyType == FlyEffType.Diamon)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/goumai_baoshi_02", 1f);
    }
    if (flyType==FlyEffType.Coin)
    {
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/get_jinbi_04", 1f);
    }
				yield return new WaitForSeconds(1.0f);
				Destroy(this.gameObject);
		}

		IEnumerator FlyToEnd(GameObject go)
		{
				yield return new WaitForSeconds(0.5f);
				float flyTime = 0.5f;
				iTween.MoveTo(go, iTween.Hash("position", endPos, "time", flyTime, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(flyTime);
				Destroy(go);
		}
}
