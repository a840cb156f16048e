/*
 * Polls the lobby server for chat entries every REQUEST_SPAN seconds while IsLogin is set, and
 * redraws them as a column of prefab rows under m_trRoot. Update drives the timer and RequestLog
 * starts the RequestServer coroutine. The coroutine's success callback passes the server's
 * chat_list to SetLog. Given a non-empty list, SetLog turns each entry into a
 * LobbyMessageParser.Log, then destroys and rebuilds every row. m_isRequesting keeps a single
 * request in flight, and isError stays set after a failed request until the component is enabled
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public class LobbyMessageList : CmnBase
{
	public GameObject	m_prefab;
	public Transform	m_trRoot;

	private List<LobbyMessageParser.Log> m_logList;
	private List<LobbyMessageLog>		 m_messageList;

	private string	m_log = string.Empty;
	private bool	m_isRequesting;
	private float	m_responceTime;
	private float	m_requestTime;
	private bool	m_isError;
	private bool	m_isLogin;

	private readonly float TIME_OUT		= 30.0f;
	private readonly float REQUEST_SPAN = 10.0f;
	private readonly int LIST_MAX		= 19;
	private readonly float POS_RATE		= -24.0f;

	public bool IsLogin 
	{ 
		get{ return m_isLogin; } 
		set{ m_isLogin = value; }
	}

	public bool isError{ get{ return m_isError; } }

	// Use this for initialization
	void Awake ()
	{
		// The prefab row placed under the root in the scene is removed, so only rows built by
		// SetLog appear.
		Transform obj = m_trRoot.Find("LobbyMessageLog");
		if(obj != null)
		{
			Destroy(obj.gameObject);
		}
	}

	void OnEnable()
	{
		m_isError		= false;
		m_isRequesting	= false;
		// Starting at REQUEST_SPAN makes the first Update after enabling exceed the span and
		// request at once, instead of waiting ten seconds.
		m_requestTime	= REQUEST_SPAN;

		if(m_logList != null){ m_logList.Clear();}
	}

	void Update ()
	{
		if(!m_isLogin){ return;}

		if(m_isRequesting)
		{
			m_responceTime += GetDeltaTime();
		}
		else
		{
			m_requestTime += GetDeltaTime();

			if(m_requestTime > REQUEST_SPAN )
			{
				RequestLog();
			}
		}
	}

	public void RequestLog()
	{
		if(m_isRequesting){ return;}
		// When the request is skipped here, m_requestTime stays above the span, so Update retries
		// every frame until the window closes.
		if(MonoSingleton<CmnWindow>.GetInstance().isOpen){ return;}

		StartCoroutine(RequestServer());
	}

	private void UpdateChatAndUserList(UpdateLobby.UpdateLobbyJson _json)
	{
		if(_json.chat_list != null)
		{
			SetLog(_json.chat_list);
		}
	}

	private void SetLog(UpdateLobby.ChatDataJson[] _chatJsons)
	{
		if(_chatJsons.Length == 0 ){ return;}
		long npModelId   = -1;
		long enterUserid = -1;
		long exitUserid  = -1;

		if(m_logList == null ){ m_logList = new List<LobbyMessageParser.Log>(); }
		else			  { m_logList.Clear(); }

		for ( int i = 0; i <_chatJsons.Length ; i++ )
		{
			UpdateLobby.ChatDataJson chatJson = _chatJsons[i];
			string msg = string.Empty;
			if (chatJson.type == (int)LobbyMessageLog.TYPE.USER)
			{
				msg = chatJson.message;
				npModelId = chatJson.id;
			}
			else 
			{
				if (chatJson.message.Equals("ENTER")) 	enterUserid = chatJson.id;
				if (chatJson.message.Equals("EXIT")) 	exitUserid = chatJson.id;
				msg = LobbyMessageLog.GetSystemMessage(chatJson.message, chatJson.user_name);
			}

			// create_ts is read as milliseconds since the Unix epoch. It is divided by 1000, added
			// as seconds to the epoch in UTC, then shown in local time.
			DateTime time  = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(chatJson.create_ts / 1000).ToLocalTime(); 
			LobbyMessageParser.Log log = new LobbyMessageParser.Log(chatJson.user_name, msg, time);
			m_logList.Add(log);
		}

		if(m_messageList != null)
		{
			for( int i = 0; i < m_messageList.Count; i++)
			{
				Destroy(m_messageList[i].gameObject);
			}
			m_messageList.Clear();
		}
		else
		{
			m_messageList = new List<LobbyMessageLog>();
		}

		// Only the newest LIST_MAX entries get rows. With 25 logs, min is 6, so rows show indices
		// 6 to 24, placed at y = 0, -24, ... down to -432.
		int min = m_logList.Count - LIST_MAX;
		if(min < 0){ min = 0;}

		int max = m_logList.Count;
		int nbObj = 0;

		for (int i = min; i < max; i++)
		{
			float posY = POS_RATE * nbObj;

			GameObject obj = Instantiate(m_prefab) as GameObject;
			obj.transform.parent			 = m_trRoot;
			obj.transform.localPosition		 = new Vector3(0.0f, posY, 0.0f);
			obj.transform.localRotation		 = Quaternion.Euler(Vector3.zero);
			obj.transform.localScale         = Vector3.one;

			LobbyMessageLog lobbyMessageLog	= obj.transform.GetSafeComponent<LobbyMessageLog>();
			lobbyMessageLog.log = m_logList[i];
	
			m_messageList.Add(lobbyMessageLog);
			nbObj++;
		}
	}

	private IEnumerator RequestServer()
	{
		Log.Info("Request Lobby Server");
		
		m_isRequesting = true;
		m_responceTime = 0.0f;

		yield return StartCoroutine( new UpdateLobby().Update( LIST_MAX, (_json) => { UpdateChatAndUserList( _json ); }, ( _resCode, _msg ) => { m_isError = true; } ) );

		// These resets run after both success and failure, so the next poll starts REQUEST_SPAN
		// seconds after this one ends.
		m_isRequesting	 = false;
		m_responceTime   = 0.0f;
		m_requestTime	 = 0.0f;
	}
}
