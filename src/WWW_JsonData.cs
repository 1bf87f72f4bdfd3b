/*
 * Downloads a remote JSON config once at start and copies its values into shared static settings:
 * the shop gift expiry text, the homepage gift setup, the video respawn limit and the ad and
 * banner counters. Nothing is cached, and a failed request changes nothing and leaves IsLoadJson
 * false. An exception while reading the fields is only logged, so settings assigned before it keep
 * their new values and those after it stay as they were.
 */
using UnityEngine;
using System.Collections;
using System;
using Umeng;

public class WWW_JsonData : MonoBehaviour
{

		/// <summary>
		/// Becomes true only after the homepage gift data has been handed over, just before the ad
		/// counters are set.
		/// </summary>
		public static bool IsLoadJson = false;

		// Use this for initialization
		IEnumerator Start ()
		{
				UnityEngine.Networking.UnityWebRequest w = UnityEngine.Networking.UnityWebRequest.Get ("https://config.example/game/MyJsonData");
				yield return w.Send ();

				try {
						if (string.IsNullOrEmpty (w.error)) {

								JSONNode root = JSON.Parse (w.downloadHandler.text);

                                string _headDate = root["ExpiryTime"].ToString();
                                // ToString wraps the value in double quotes, so these two steps
                                // drop the first and last character: the five-character text "abc"
                                // with its quotes becomes abc.
                                var date = _headDate.Remove(0, 1);
                                date = date.Remove(date.Length - 1, 1);
                                GameDefine.ShopGiftExpiry = date;

                                HomepageGiftInfo info = new HomepageGiftInfo();
                                info.isOpen = root["Homepage_Gift_On"].AsInt == 1;
                                info.limitTime = root["Homepage_Gift_LimitTime"].AsInt;
                                info.nextShowTime = root["Homepage_Gift_NextShowTime"].AsInt;

                                JSONArray datas;
                                datas = root["Homepage_Gift_Con"].AsArray;
                                for (int i = 0; i < datas.Count; i++)
                                {
                                    info.IDs.Add(datas[i].AsInt);
                                }

								datas = root ["HomePage_Gift_IDs_Sort"].AsArray;
								for (int i = 0; i < datas.Count; i++) {
										info.SortIDs.Add (datas [i].AsInt);
								}


								GameDataModule.videoRespawnTimes = root ["Max_RespanwTimes"].AsInt;

            ZEntity<ZDataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift).InitHomepageInfo(info);

								IsLoadJson = true;
								GameDefine.ShowAD_1_1 = root ["ShowAD_1_1"].AsInt;
								GameDefine.ShowAD_1_2 = root ["ShowAD_1_2"].AsInt;
								GameDefine.ShowAD_1_3 = root ["ShowAD_1_3"].AsInt;
                                GameDefine.ShowAD_2_1 = root["ShowAD_2_1"].AsInt;
                                GameDefine.ShowAD_2_2 = root["ShowAD_2_2"].AsInt;
                                GameDefine.ShowAD_2_3 = root["ShowAD_2_3"].AsInt;
								// 这是第几关
								GameDefine.ShowAD_BoardCount = root ["ShowAD_BoardCount"].AsInt;
								// 几关展示 banner
								GameDefine.ShowBanner_BoardCount = root ["ShowBanner_BoardCount"].AsInt;
						}
				} catch (System.Exception e) {
						Debug.Log (e);
				}
				w.Dispose ();
		}
}
