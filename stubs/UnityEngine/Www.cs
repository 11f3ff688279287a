// Stand-in for the Unity engine (UnityEngine): WWW and Ping. WWW fetches for real, from this machine only:
// with EngineHost.WwwBase set, http://host/path?q becomes <base>/host/path (a folder: the query is dropped
// and a folder's index.html answers for it) or <base>/host/path?q (a base of http://...). Unset, every
// request ends at once with an error, as on a phone offline.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private volatile bool done;
		private byte[] data;
		private string mError;

		public WWW(string url)
		{
			int scheme = url.IndexOf("://", StringComparison.Ordinal);
			string baseAddress = EngineHost.WwwBase;
			if (baseAddress == null || scheme <= 0 || !url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
			{
				mError = "Cannot resolve destination host";
				done = true;
				return;
			}
			string rest = url.Substring(scheme + 3);
			if (baseAddress.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || baseAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				string remote = baseAddress.TrimEnd('/') + "/" + rest;
				Task.Run(() => Fetch(remote));
				return;
			}
			int cut = rest.IndexOfAny(new char[] { '?', '#' });
			if (cut >= 0)
				rest = rest.Substring(0, cut);
			string path = Path.Combine(baseAddress, Uri.UnescapeDataString(rest).Replace('/', Path.DirectorySeparatorChar));
			if (Directory.Exists(path))
				path = Path.Combine(path, "index.html");
			ReadFile(path, "404 Not Found");
		}

		private void ReadFile(string path, string failure)
		{
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				mError = failure;
			}
			done = true;
		}

		private async Task Fetch(string remote)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(remote, cancel.Token))
				{
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public override bool keepWaiting { get { return !done; } }
		public string error { get { return done ? mError : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); }
		}

		// A new texture each time; data that is no image gives a small blank one, as the engine's
		// question-mark picture.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (!tex.LoadImage(bytes))
				tex.Resize(8, 8);
		}

		public void Dispose()
		{
			cancel.Cancel();
		}
	}

	// Never reaches the address: offline (no WwwBase) it gets no answer; with WwwBase set the network
	// is this machine, which answers at once.
	public class Ping
	{
		public Ping(string address)
		{
			isDone = EngineHost.WwwBase != null;
			time = isDone ? 1 : -1;
		}

		public bool isDone { get; private set; }
		public int time { get; private set; }
	}
}
