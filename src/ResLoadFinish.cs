/// <summary>
/// Called when LoadManager.LoadAsync has the asset of a path (null if there is none).
/// </summary>
public delegate void ResLoadFinish(string path, UnityEngine.Object obj);
