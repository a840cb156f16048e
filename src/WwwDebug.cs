/*
 * Debug screen with a Send button that posts a message-list request to the chat server and logs
 * either the error notice or the response text.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections;


public class WwwDebug : CmnBase
{
	/// <summary>
	/// An environment variable overrides the built-in server address.
	/// </summary>
	private readonly string LOBBY_SERVER_URL		= System.Environment.GetEnvironmentVariable("LOBBY_SERVER_URL") ?? "http://203.0.113.10:8080/ISChatServer/chatRoomGetMessageList";

	private float m_requestTime;

	void Update()
	{
		m_requestTime += GetDeltaTime();
	}


	IEnumerator RequestServer()
	{
		Log.Info("Request Chat Server");
		m_requestTime = 0;
		var form = new WWWForm();
		form.AddField("pkrmid", 1);
		form.AddField("pklstid", 0);
		form.AddField("pklmt", 20);
		var www = new WWW(LOBBY_SERVER_URL, form);
		// Suspends the coroutine until the request finishes, so error and text are read only
		// afterwards.
		yield return www;

		// エラー判定
		if ( !string.IsNullOrEmpty(www.error) ) {
			Log.Info("認証サーバーに接続できませんでした。");
		} else {
			Log.Info ("log: " + www.text);
		}
	}

	void OnGUI()
	{
		if ( GUI.Button(new Rect(100,100,100,20),"Send") ) 
		{
			StartCoroutine(RequestServer());
		}
	}
}
