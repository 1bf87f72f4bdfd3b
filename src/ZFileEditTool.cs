/*
 * Deletes files and whole directory trees and copies directory trees using System.IO.
 * DeleteDirectory recurses through every entry, clears a read-only flag before each file delete,
 * and logs failures instead of throwing them. CopyDirectory creates the target, copies the files
 * at the current level through CopyFile, then calls itself for each subfolder through CopyDir, and
 * reports the outcome in a ZFileCatchData.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 文件编辑工具类
/// Z file edit tool.
/// </summary>
public class ZFileEditTool
{
		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="path">文件目录</param>
		public static void DeleteFile (string path)
		{
				if (File.Exists (path)) {
						File.Delete (path);
				}
		}
		/// <summary>
		/// 递归删除文件夹内的内容
		/// </summary>
		/// <param name="path">文件夹目录</param>
		public static void DeleteDirectory (string path)
		{
				try {
						if (Directory.Exists (path)) {
								// GetFileSystemEntries returns files and subfolders together, and
								// any entry that isn't an existing file is treated as a folder and
								// recursed into.
								foreach (string entry in Directory.GetFileSystemEntries(path)) {
										if (File.Exists (entry)) {
												ChangeFileAttribute (entry);  
												File.Delete (entry);
										} else {
												DeleteDirectory (entry);
										}
								}
								DirectoryInfo directory = new DirectoryInfo (path);
								if (directory.Exists) {
										directory.Attributes = FileAttributes.Normal & FileAttributes.Directory;
										// Delete(true) removes anything still under the folder
										// after the loop.
										directory.Delete (true);
								}
						}
				} catch {
						// A failure inside a subfolder is caught and logged by that nested call,
						// so the parent goes on with its remaining entries, while a failure at
						// this level stops the walk here.
						Debug.LogError ("Delect Directory failure!!!" + path);
				}
		}

		private static void ChangeFileAttribute (string _filePath)
		{
				FileInfo fileInfo = new FileInfo (_filePath);  
				// Attributes is a flags value whose text lists every flag that is set, so ReadOnly
				// is found even alongside other flags, and all flags are then reset to Normal.
				if (fileInfo.Attributes.ToString ().IndexOf ("ReadOnly") != -1) {
						fileInfo.Attributes = FileAttributes.Normal;
				}
		}
		/// <summary>
		/// 目录递归拷贝
		/// </summary>
		/// <returns>The directory.</returns>
		/// <param name="from">From.</param>
		/// <param name="to">To.</param>
		public static ZFileCatchData CopyDirectory (string from, string to)
		{
				ZFileCatchData result = new ZFileCatchData ();
				try {
						if (Directory.Exists (to) == false) {
								Directory.CreateDirectory (to);
						}
						// A missing source isn't treated as an error: the target is still created
						// and state stays true.
						if (Directory.Exists (from)) {
								DirectoryInfo info = new DirectoryInfo (from);
								CopyFile (info, to);
								// Files are copied first, then subfolders, and each subfolder is a
								// full CopyDirectory call; a failure inside a subfolder is thrown
								// on, so this result's state is false with its message.
								CopyDir (info, from, to);
						}
						result.state = true;
				} catch (System.Exception error) {
						result.state = false;
						result.message = error.Message;
				}
				return result;
		}
		/// <summary>
		/// Copies the file.
		/// </summary>
		/// <param name="_info">info.</param>
		/// <param name="_to">To.</param>
		private static void CopyFile (DirectoryInfo _info, string _to)
		{
				FileInfo[] files = _info.GetFiles ();
				for (int i = 0; i < files.Length; i++) {
						string targetPath = Path.Combine (_to, files [i].Name);
						// CopyTo with only a path throws when the target exists, so any existing
						// file there is removed first so that it can be replaced.
						DeleteFile (targetPath);
						files [i].CopyTo (targetPath);
				}
		}

		/// <summary>
		/// Copies the dir.
		/// </summary>
		/// <param name="_info">info.</param>
		/// <param name="_from">From.</param>
		/// <param name="_to">To.</param>
		private static void CopyDir (DirectoryInfo _info, string _from, string _to)
		{
				DirectoryInfo[] subDirs = _info.GetDirectories ();
				for (int i = 0; i < subDirs.Length; i++) {
						ZFileCatchData sub = CopyDirectory (Path.Combine (_from, subDirs [i].Name), Path.Combine (_to, subDirs [i].Name));
						if (!sub.state) {
								throw new IOException (sub.message);
						}
				}
		}
}
