/*
 * Reads and writes files under a per-platform root: desktop editors and players use the
 * StreamingAssets folder under dataPath, and every other platform uses persistentDataPath.
 * Save2File overwrites a file with UTF-8 text. LoadFile returns the file's lines, but if the file
 * is missing it creates it empty and returns null, and it returns null on any exception. LoadTex
 * runs its callback before returning, passing the decoded texture or null.
 */
using System.IO;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FileTool
{
	public static string GetPersistentFilePath (string _filename)
	{
		string filePath;
		if (Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.OSXEditor
			|| Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.OSXPlayer) {
			filePath = Application.dataPath + "/StreamingAssets/" + _filename;
		} else if (Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer) {
			filePath = Application.persistentDataPath + "/" + _filename;
		} else {
			filePath = Application.persistentDataPath + "/" + _filename;
		}
		return filePath;
	}

	public static void Save2File (string _fileName, string _content)
	{
		string filePath = FileTool.GetPersistentFilePath (_fileName);
		StreamWriter sw = new StreamWriter (filePath, false, Encoding.UTF8);
		sw.Write (_content);
		sw.Close ();
	}

	public static void SaveTex (string _fileName, Texture2D _tex)
	{
		_tex.wrapMode = TextureWrapMode.Clamp;
		// EncodeToPNG needs a texture that is readable on the CPU.
		File.WriteAllBytes (FileTool.GetPersistentFilePath (_fileName), _tex.EncodeToPNG ());
	}

	public static IList<string> LoadFile (string _fileName)
	{
		try {
			string filePath = FileTool.GetPersistentFilePath (_fileName);
			if (!File.Exists (filePath)) {
				FileStream fileStream = File.Create (filePath);
				fileStream.Close ();
				return null;
			}
			string line;
			IList<string> lst = new List<string> ();
			StreamReader sr = File.OpenText (filePath);
			while ((line = sr.ReadLine ()) != null) {
				lst.Add (line);
			}
			sr.Close ();
			sr.Dispose ();
			return lst;
		} catch {
			return null;
		}
	}

	public static void LoadTex (string _fileName, Action<Texture> _callback)
	{
		// The 256×256 size is replaced by the image's own size once LoadImage succeeds; a missing
		// file makes File.ReadAllBytes throw, since this method has no try.
		Texture2D tex = new Texture2D (256, 256);
		if (tex.LoadImage (File.ReadAllBytes (FileTool.GetPersistentFilePath (_fileName)))) {
			tex.wrapMode = TextureWrapMode.Clamp;
			tex.filterMode = FilterMode.Bilinear;
			_callback (tex);
		} else {
			_callback (null);
		}
	}
}
