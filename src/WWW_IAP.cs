/*
 * Loads the shop tier list, first from the copy cached in ModulePrefs and then from the remote
 * IapHierarchy config, and hands the parsed IAPElement list to ShopDataModule. Start parses any
 * cached text at once, then downloads the config, parses it and saves it as the new cache. Parsing
 * runs at most once per component, so when the cached copy parses successfully the download is
 * still saved but only takes effect on the next launch.
 */
using UnityEngine;
using System.Collections;
using Umeng;
using System.Collections.Generic;

public class WWW_IAP : MonoBehaviour
{
		/// <summary>
		/// Set only after a full parse succeeds, so a cached copy that fails to parse still lets
		/// the downloaded one be tried.
		/// </summary>
		private bool isResloved = false;

		public List<IAPElement> listData = new List<IAPElement>();

		// Use this for initialization
		IEnumerator Start ()
		{

				string cached = GetFile ();
				if (!string.IsNullOrEmpty (cached)) {
						ResloveData (cached);
				}

				UnityEngine.Networking.UnityWebRequest w = UnityEngine.Networking.UnityWebRequest.Get ("https://config.example/game/IapHierarchy");
				yield return w.Send ();

				try {
						if (string.IsNullOrEmpty (w.error)) {
								ResloveData (w.downloadHandler.text);

								// 文件保存
								SaveFile (w.downloadHandler.text);
						}
				} catch (System.Exception e) {
						Debug.Log (e);
				}
				w.Dispose ();
		}

		private string GetFile ()
		{
				return ModulePrefs.GetString ("Iap_Data_", string.Empty);
		}

		private void SaveFile (string data)
		{
				ModulePrefs.SetString ("Iap_Data_", data);
		}

		private void ResloveData (string data)
		{
				if (isResloved) {
						return;
				}

				try {
						listData.Clear ();
						JSONNode root = JSON.Parse (data);

						JSONArray configs = root ["config"].AsArray;
						for (int i = 0; i < configs.Count; i++) {
								IAPElement element = new IAPElement ();
								var obj = configs [i].AsObject;
								element.index = obj ["index"].AsInt;
								element.up = obj ["up"].AsInt;
								// SimpleJSON's ToString gives the JSON form of the node, so name,
								// way and adType keep their surrounding double quotes.
								element.name = obj ["name"].ToString ();
								element.way = obj ["way"].ToString ();
								element.rangMin = obj ["rangMin"].AsInt;
								element.rangMax = obj ["rangMax"].AsInt;
								element.adType = obj ["adType"].ToString ();
								element.adFrame = obj ["adFrame"].AsInt;
								element.adStart = obj ["adStart"].AsInt;

								JSONArray points_old = obj ["points_old"].AsArray;
								for (int m = 0, max = points_old.Count; m < max; m++) {
										element.points_old.Add (points_old [m].AsFloat);
								}

								JSONArray points = obj ["points"].AsArray;
								for (int m = 0, max = points.Count; m < max; m++) {
										element.points.Add (points [m].AsFloat);
								}

								listData.Add (element);
						}
						isResloved = true;
				} catch (System.Exception e) {
						Debug.Log ("error : " + e);
				}
				ShopDataModule.InitIapLevelData (listData);
		}
}
