// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET through System.Net on a background thread; a coroutine yielding it waits until it is done.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		volatile bool done;
		byte[] data;
		string err;

		public string url { get; }

		public WWW(string url)
		{
			this.url = url;
			new Thread(Fetch) { IsBackground = true, Name = "WWW " + url }.Start();
		}

		void Fetch()
		{
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
				if (req.RequestUri.IsLoopback) req.Proxy = null;
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) data = ReadAll(resp);
			}
			catch (WebException e)
			{
				HttpWebResponse r = e.Response as HttpWebResponse;
				if (r != null) { err = (int)r.StatusCode + " " + r.StatusDescription; using (r) data = ReadAll(r); }
				else err = e.Message;
			}
			catch (Exception e) { err = e.Message; }
			done = true;
		}

		static byte[] ReadAll(WebResponse resp)
		{
			using (Stream s = resp.GetResponseStream())
			using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
		}

		public bool isDone => done;
		public override bool keepWaiting => !done;
		public string error => done ? err : null;
		public byte[] bytes => done && data != null ? data : new byte[0];
		public string text { get { string t = Encoding.UTF8.GetString(bytes); return t.Length > 0 && t[0] == '\uFEFF' ? t.Substring(1) : t; } }
		// A new texture on each read, sized from the downloaded PNG or JPEG.
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
	}
}
