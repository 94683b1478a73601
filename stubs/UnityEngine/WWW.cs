// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests through the proxy that the setting http_proxy names.
// A request is waited for when the game first asks whether it is done, so a run is the same every time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(fields).ReadAsByteArrayAsync().Result; } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	public class WWW
	{
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string err;
		bool finished;
		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			HttpClientHandler handler = new HttpClientHandler();
			handler.UseProxy = !string.IsNullOrEmpty(proxy);
			if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
			HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
			try
			{
				request = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			}
			catch (Exception e) { err = e.Message; finished = true; }
		}

		void Finish()
		{
			if (finished) return;
			finished = true;
			try
			{
				HttpResponseMessage r = request.Result;
				body = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = (e.InnerException ?? e).Message; }
		}

		/// <summary>
		/// This blocks until the response has arrived and then reports true, where Unity returns
		/// false while the download is still running.
		/// </summary>
		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return err; } }
		public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Only a blank 1x1 texture comes back here, and LoadImageIntoTexture leaves the texture
		/// unchanged; Unity decodes the downloaded image in both cases.
		/// </summary>
		public Texture2D texture { get { Finish(); return new Texture2D(1, 1) { name = url }; } }
		public void LoadImageIntoTexture(Texture2D tex) { Finish(); }
	}
}
