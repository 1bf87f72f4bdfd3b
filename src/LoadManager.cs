/*
 * Caches assets loaded from Unity Resources in a static dictionary keyed by path, for both direct
 * and coroutine-based loads. A path counts as cached only when its entry exists and isn't null; a
 * null entry, left by a failed load or by a destroyed asset, is loaded again. Unload only drops
 * dictionary entries, and UnloadUnusedAssets lets Unity free assets that nothing references
 * anymore.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class LoadManager
{

		/// <summary>
		/// Keyed by the path exactly as passed, so the same path asked for as two different types
		/// shares one entry, and the as cast returns null for the type that doesn't match.
		/// </summary>
		private static Dictionary<string, Object> m_resourcesDatas = new Dictionary<string, Object> ();

		public static T Load<T> (string path) where T : Object
		{
				if (!m_resourcesDatas.ContainsKey (path)) {
						m_resourcesDatas.Add (path, Resources.Load<T> (path));
				} else if (m_resourcesDatas [path] == null) {
						m_resourcesDatas [path] = Resources.Load<T> (path);
				}

				return m_resourcesDatas [path] as T;
		}

		public static void LoadAsync<T> (string path, ResLoadFinish finished) where T : Object
		{
				if (!m_resourcesDatas.ContainsKey (path)) {
						// Requests for a path that isn't cached yet each start their own
						// coroutine; the first to finish fills the entry and later ones leave it
						// as it is.
						ZCoroutineController.CoroutineInit (ZCoroutineType.ResourcesLoad, OnLoadAsync<T> (path, finished));
				} else if (m_resourcesDatas [path] == null) {
						ZCoroutineController.CoroutineInit (ZCoroutineType.ResourcesLoad, OnLoadAsync<T> (path, finished));
				} else {
						if (finished != null) {
								// On a cache hit the callback runs at once, before LoadAsync
								// returns, not on a later frame.
								finished (path, m_resourcesDatas [path] as T);
						}
				}
		}

		static IEnumerator OnLoadAsync<T> (string path, ResLoadFinish finished) where T : Object
		{
				ResourceRequest _rq = Resources.LoadAsync<T> (path);
				yield return _rq;
				T _asset = _rq.asset as T;
				if (!m_resourcesDatas.ContainsKey (path)) {
						m_resourcesDatas.Add (path, _asset);
				} else if (m_resourcesDatas [path] == null) {
						m_resourcesDatas [path] = _asset;
				}
				if (finished != null) {
						finished (path, _asset);
				}
		}

		/// <summary>
		/// 销毁资源
		/// </summary>
		/// <param name="key">Key.</param>
		public static void UnLoadAsync (int key)
		{
				ZCoroutineController.RemoveCoroutine (ZCoroutineType.ResourcesLoad);
		}
		/// <summary>
		/// Unload the specified path.
		/// </summary>
		/// <param name="paths">Paths.</param>
		public static void Unload (params string[] paths)
		{
				for (int i = 0; i < paths.Length; i++) {
						if (m_resourcesDatas.ContainsKey (paths [i])) {
								m_resourcesDatas.Remove (paths [i]);
						}
				}
		}

		public static void UnloadUnusedAssets ()
		{
				Resources.UnloadUnusedAssets ();
		}


		/// <summary>
		/// Loads the texture by bytes.
		/// </summary>
		/// <returns>The texture by bytes.</returns>
		/// <param name="path">Path.</param>
		public static Texture2D LoadTextureByBytes (string path)
		{
				TextAsset _asset = Load<TextAsset> (path);
				// The 0 by 0 size is only a start value, because LoadImage resizes the texture to
				// the decoded image.
				Texture2D texture = new Texture2D (0, 0, TextureFormat.ARGB32, false);
				// The TextAsset must hold PNG or JPG bytes for LoadImage to decode; a wrong path
				// yields a null asset and this line then throws.
				texture.LoadImage (_asset.bytes);
				texture.Compress (true);
				return texture;
		}
}
