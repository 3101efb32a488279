// Stand-in for Unity's WWW: a real HTTP GET to this machine: the setting OBTAVEL_WWW_HOST ("host[:port]" or "scheme://host[:port]", default "localhost") replaces the host of every URL.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly Task<byte[]> m_Task;
		readonly int m_Frame = Time.frameCount;
		string m_Error;

		public WWW(string url)
		{
			m_Task = Get(Redirect(url));
		}

		// From the frame after the request on, waits for the reply: done by the next frame however fast frames run.
		public bool isDone { get { if (Time.frameCount > m_Frame) m_Task.Wait(); return m_Task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Task.Result != null ? m_Task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }

		async Task<byte[]> Get(string address)
		{
			try
			{
				using (var response = await s_Client.GetAsync(address))
				{
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					return await response.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception e) { m_Error = e.Message; return null; }
		}

		static string Redirect(string url)
		{
			string host = Environment.GetEnvironmentVariable("OBTAVEL_WWW_HOST");
			if (string.IsNullOrEmpty(host)) host = "localhost";
			var u = new Uri(url);
			var h = new Uri(host.Contains("://") ? host : u.Scheme + "://" + host);
			return new UriBuilder(u) { Scheme = h.Scheme, Host = h.Host, Port = h.Port }.Uri.AbsoluteUri;
		}
	}
}
