/*
 * Downloads award textures by URL and caches each one on disk as "<id>.png", with the index file
 * "tex_ver.txt" holding one "id,url" line per texture. The constructor rebuilds the list from that
 * index. RequestTex skips URLs that are already pending or already known, and gives each new
 * download a random id. On success the PNG is saved, the list entry with the same id is updated or
 * a new one is added, and the whole index is rewritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TexManager
{
	/// <summary>
	/// Maps each in-flight URL to the id it will be saved under, so repeated requests for that URL
	/// are ignored until it finishes or fails.
	/// </summary>
	IDictionary<string, int> cacheRequestMap = new Dictionary<string, int> ();

	IList<TexInfo> texInfoLst = new List<TexInfo> ();

	public TexManager ()
	{
		loadLocalInfo ();
	}

	public void RequestTex (string _awardContent)
	{
		string url = _awardContent;
		if (cacheRequestMap.ContainsKey (url)) {
			return;
		}
		TexInfo tempInfo = this [url];
		if (tempInfo == null) {
			// Random.Range with ints excludes the maximum, so ids fall in 10000–19999; an id that
			// matches an existing entry makes the success handler overwrite that entry.
			cacheRequestMap.Add (url, UnityEngine.Random.Range (10000, 20000));
			ActivityControl.m_pIns.RequestWWW (url, requestTexSuccess, (string _p) => {
				cacheRequestMap.Remove (url);
				requestTexFail (_p);
			});
		}
	}

	void requestTexSuccess (WWW _www)
	{
		TexInfo tempInfo = new TexInfo (_www.url, cacheRequestMap [_www.url], _www.texture);
		cacheRequestMap.Remove (_www.url);
		FileTool.SaveTex (tempInfo.UniqueID.ToString () + ".png", _www.texture);

		TexInfo textInfoObj = this [tempInfo.UniqueID];
		if (textInfoObj != null) {
			textInfoObj.Url = tempInfo.Url;
			textInfoObj.CurTex = tempInfo.CurTex;
		} else {
			texInfoLst.Add (tempInfo);
		}

		string data = string.Empty;
		for (int i = 0; i < texInfoLst.Count; i++) {
			data += texInfoLst [i].UniqueID.ToString () + "," + texInfoLst [i].Url + "\r\n";
		}
		FileTool.Save2File ("tex_ver.txt", data);
	}

	void requestTexFail (string _param)
	{
		Debug.LogError ("requestTexFail:\t" + _param);
	}

	public TexInfo this [int _uniqueID] {
		get {
			for (int i = 0; i < texInfoLst.Count; i++) {
				if (texInfoLst [i].UniqueID == _uniqueID) {
					return texInfoLst [i];
				}
			}
			return null;
		}
	}

	public TexInfo this [string _url] {
		get {
			for (int i = 0; i < texInfoLst.Count; i++) {
				// Matches by prefix: any entry whose stored URL begins with the requested string
				// counts as known.
				if (texInfoLst [i].Url.StartsWith (_url)) {
					return texInfoLst [i];
				}
			}
			return null;
		}
	}

	void loadLocalInfo ()
	{
		IList<string> localLst = FileTool.LoadFile ("tex_ver.txt");
		if (localLst != null) {
			for (int i = 0; i < localLst.Count; i++) {
				string[] info = localLst [i].Split (',');
				// Each index line is "id,url", so info[1] is the URL and info[0] the id; this
				// TexInfo constructor also loads "<id>.png" from disk.
				texInfoLst.Add (new TexInfo (info [1], info [0]));
			}
		}
	}

	public override string ToString ()
	{
		string data = string.Empty;
		for (int i = 0; i < texInfoLst.Count; i++) {
			data += texInfoLst [i].UniqueID.ToString () + "\t" + texInfoLst [i].Url + "\n";
		}
		return data;
	}
}

public class TexInfo
{
	public string Url;
	public int UniqueID;
	public Texture CurTex;

	public TexInfo (string _url, int _id, Texture _tex)
	{
		Url = _url;
		UniqueID = _id;
		initTex (_tex);
	}

	/// <summary>
	/// FileTool.LoadTex calls initTex before returning, so CurTex is set, or null when decoding
	/// fails, by the time construction ends.
	/// </summary>
	public TexInfo (string _url, string _idStr)
	{
		Url = _url;
		UniqueID = int.Parse(_idStr);
		FileTool.LoadTex (UniqueID.ToString () + ".png", initTex);
	}

	void initTex (Texture _tex)
	{
		CurTex = _tex;
	}
}
