// Stand-in for the Unity engine: WWW, WWWForm and UnityWebRequest, sending real HTTP requests through HttpClient.
// A coroutine waiting on a request resumes on the first frame after the answer has come (the frame waits for it),
// so runs repeat the same way however fast the server answers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField( string fieldName, string value ) { m_fields.Add( new KeyValuePair<string, string>( fieldName, value ?? "" ) ); }
		public void AddField( string fieldName, int i ) { AddField( fieldName, i.ToString() ); }
	}

	/// <summary>one HTTP exchange, run on the thread pool</summary>
	internal class HttpExchange
	{
		/// <summary>
		/// The 20-second timeout belongs to this stub. A UnityWebRequest has no timeout unless one
		/// is set.
		/// </summary>
		static readonly HttpClient s_client = new HttpClient( new HttpClientHandler { UseCookies = false } ) { Timeout = TimeSpan.FromSeconds( 20 ) };
		const int WAIT_MS = 25000;
		readonly Task m_task;
		public string text = "";
		public string error;
		public long responseCode;
		public bool isNetworkError, isHttpError;

		public HttpExchange( string url, WWWForm form, Dictionary<string, string> headers ) {
			HttpRequestMessage req = new HttpRequestMessage( form != null ? HttpMethod.Post : HttpMethod.Get, url );
			if ( form != null ) req.Content = new FormUrlEncodedContent( form.m_fields );
			foreach ( KeyValuePair<string, string> h in headers ) req.Headers.TryAddWithoutValidation( h.Key, h.Value );
			m_task = Run( req );
		}

		async Task Run( HttpRequestMessage req ) {
			try {
				using ( HttpResponseMessage res = await s_client.SendAsync( req ).ConfigureAwait( false ) ) {
					responseCode = ( long )res.StatusCode;
					text = await res.Content.ReadAsStringAsync().ConfigureAwait( false );
					if ( !res.IsSuccessStatusCode ) {
						isHttpError = true;
						error = "HTTP/1.1 " + responseCode + " " + res.ReasonPhrase;
					}
				}
			} catch ( Exception ex ) {
				isNetworkError = true;
				error = ex is TaskCanceledException ? "Request timeout" : ( ex.InnerException ?? ex ).Message;
			}
		}

		/// <summary>
		/// Blocks the caller for up to 25 seconds while the answer comes, then reports true even if
		/// it has not come. Unity's isDone returns at once.
		/// </summary>
		public bool isDone { get { m_task.Wait( WAIT_MS ); return true; } }
	}

	public class WWW : CustomYieldInstruction
	{
		readonly HttpExchange m_exchange;
		public WWW( string url ) : this( url, null ) { }
		public WWW( string url, WWWForm form ) { m_exchange = new HttpExchange( url, form, new Dictionary<string, string>() ); }
		public override bool keepWaiting { get { return !m_exchange.isDone; } }
		public bool isDone { get { return m_exchange.isDone; } }
		public string error { get { return m_exchange.isDone ? m_exchange.error : null; } }
		public string text { get { return m_exchange.isDone ? m_exchange.text : ""; } }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal Func<string> m_text;
		public string text { get { return m_text(); } }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest m_request;
		public override bool isDone { get { return m_request.m_exchange.isDone; } }
	}

	public class UnityWebRequest : IDisposable
	{
		readonly string m_url;
		readonly WWWForm m_form;
		readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
		internal HttpExchange m_exchange;

		UnityWebRequest( string url, WWWForm form ) {
			m_url = url;
			m_form = form;
			downloadHandler = new DownloadHandler { m_text = () => m_exchange != null && m_exchange.isDone ? m_exchange.text : "" };
		}
		public static UnityWebRequest Post( string uri, WWWForm formData ) { return new UnityWebRequest( uri, formData ); }
		public static UnityWebRequest Get( string uri ) { return new UnityWebRequest( uri, null ); }

		public DownloadHandler downloadHandler { get; set; }
		public void SetRequestHeader( string name, string value ) { m_headers[ name ] = value; }
		public UnityWebRequestAsyncOperation SendWebRequest() {
			m_exchange = new HttpExchange( m_url, m_form, m_headers );
			return new UnityWebRequestAsyncOperation { m_request = this };
		}
		public bool isDone { get { return m_exchange != null && m_exchange.isDone; } }
		public bool isNetworkError { get { return isDone && m_exchange.isNetworkError; } }
		public bool isHttpError { get { return isDone && m_exchange.isHttpError; } }
		public string error { get { return isDone ? m_exchange.error : null; } }
		public long responseCode { get { return isDone ? m_exchange.responseCode : 0; } }
		/// <summary>
		/// Releases nothing here. Unity frees the request's native resources.
		/// </summary>
		public void Dispose() { }
	}
}
