// Stand-in for the game engine (UnityEngine): WWW and WWWForm over one HttpClient (honours http_proxy).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	// A failed request ends done, with error set and text "". Frames take no wall-clock time here,
	// so the constructor waits for the answer (at most 10 s).
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		volatile string result = "", failure;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form) {
			task = Task.Run(async () => {
				try {
					HttpResponseMessage r = form == null ? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					string body = await r.Content.ReadAsStringAsync();
					if (r.IsSuccessStatusCode) result = body;
					else failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception e) {
					failure = e.Message;
				}
			});
			task.Wait(TimeSpan.FromSeconds(10));
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string text { get { return isDone && failure == null ? result : ""; } }
		public string error { get { return isDone ? failure : null; } }
	}
}
