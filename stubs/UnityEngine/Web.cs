// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient, honouring HttpClient.DefaultProxy (Unity is not on this machine).
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) => fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value ?? ""));
		public void AddField(string fieldName, string value, Encoding e) => AddField(fieldName, value);
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		internal string Body => string.Join("&", fields);
	}

	public class WWW : System.IDisposable {
		// One client for the process; its handler reads HttpClient.DefaultProxy at the first request.
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Task task;
		string body = "", failure;
		// Requests still under way; each frame waits for them, so a request ends within the frame after it was made.
		static readonly List<Task> pending = new List<Task>();

		public WWW(string url) : this(url, (WWWForm)null) {}
		public WWW(string url, WWWForm form){
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (form != null) request.Content = new StringContent(form.Body, Encoding.UTF8, "application/x-www-form-urlencoded");
			task = Send(request);
			lock (pending) pending.Add(task);
		}

		internal static void Settle(){
			Task[] tasks;
			lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
			Task.WaitAll(tasks, 10000);
		}

		async Task Send(HttpRequestMessage request){
			try {
				using HttpResponseMessage response = await client.SendAsync(request, cancel.Token);
				byte[] bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
				body = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (System.Exception e) {
				failure = e.Message;
			}
		}

		public bool isDone => task.IsCompleted;
		// As in Unity, text is empty until the request is done; error is null on success.
		public string text => isDone ? body : "";
		public string error => isDone ? failure : null;

		public void Dispose(){ cancel.Cancel(); }

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
