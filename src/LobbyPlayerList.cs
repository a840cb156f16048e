/*
 * Shows the open Photon rooms, other than the one the client is in, as a selectable list of
 * rivals. Setting roomList queues a rebuild that the next UpdateSelect call performs once, because
 * GetPlayerList clears m_roomList after reading it. UpdateSelect also moves the cursor from the
 * vertical axis and eases the root toward the scroll target. rival and rivalName read the entry at
 * the cursor, so the list must be non-empty when they are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyPlayerList : LobbyBtn
{
	public class Player
	{
		public string  	room;		// ルーム名
		public string  	name;		// ユーザー名
		public string 	comment;	// コメント
		public int		lv;			// レベル
		public int		playerNum;	// 滞在人数

		public Player(string _room, string _name, string _comment, int _lv, int _pn)
		{
			room		= _room;
			name		= _name;
			comment		= _comment;
			lv			= _lv;
			playerNum	= _pn;
		}
	}

	public GameObject	m_prefab;
	public Transform	m_trRoot;

	private RoomInfo[]		  	 m_roomList;
	private List<Player>	  	 m_playerList;
	private List<LobbyPlayer> 	 m_cursorList = new List<LobbyPlayer>();
	private int					 m_cursor;

	private float				 m_aimPosY;
	private float				 m_cursorTime;
	private float				 m_updateTime;
	private readonly float  CURSOR_POS_OFS	= 335.0f;
	private readonly float  CURSOR_SPAN		= -60.0f;
	private readonly float	CURSOR_TIME		= 0.2f;
	private readonly float	CURSOR_RATE		= 0.8f;
	private readonly float	UPDATE_TIME		= 2.0f;
	private readonly float	SCROLL_SP		= 0.2f;
	private readonly int	SCROLL_CURSOR_NUM = 9;
	private readonly int	ROOM_LIST_MAX	= 30;

	public string rivalName{ get{ return m_playerList[m_cursor].name; } }

	public Player rival{ get{ return m_playerList[m_cursor]; } }
	
	public RoomInfo [] roomList{ set{ m_roomList = value; } }

	public int nbRival{ get{ if(m_playerList == null){ return 0;} return m_playerList.Count; } }

	void Awake ()
	{
		Transform obj = m_trRoot.Find("LobbyPlayerFrame");
		if(obj != null)
		{
			Destroy(obj.gameObject);
		}
	}

	public void UpdateSelect()
	{
		if(!PhotonNetwork.connected){ return;}

		if(isAct && m_cursorTime <= 0)
		{ 
			int cursor = m_cursor;
			if(m_playerList != null && m_playerList.Count > 0)
			{ 
				// Pushing the axis past 0.8 upward moves the cursor up, wrapping from the first
				// entry to the last. CURSOR_TIME then blocks further moves for 0.2 seconds.
				if (Input.GetAxis("Vertical") > CURSOR_RATE)
				{
					m_cursor--;
					if(m_cursor < 0){ m_cursor = m_playerList.Count - 1; }
					m_cursorTime = CURSOR_TIME;
				}
		
				if (Input.GetAxis("Vertical") < -CURSOR_RATE)
				{
					m_cursor++;
					if(m_cursor > m_playerList.Count - 1){ m_cursor = 0; }
					m_cursorTime = CURSOR_TIME;
				}

				if(cursor != m_cursor)
				{
					m_cursorList[cursor].isAct = false;
				}
			}
		}

		if(m_cursorList.Count > m_cursor && m_cursorList.Count > 0 && m_cursor >= 0)
		{
			m_cursorList[m_cursor].isAct = isAct;
		}

		if(m_cursorTime > 0){ m_cursorTime -= GetDeltaTime();}

		ScrollList();
		UpdateList();
	}

	private void GetPlayerList()
	{
		if(m_playerList != null){ m_playerList.Clear();}
		else					{ m_playerList = new List<Player>();}

		if(m_roomList == null){ return;}

		foreach(RoomInfo room in m_roomList)
		{
			if(PhotonNetwork.room == null || PhotonNetwork.room.name.CompareTo(room.name) != 0)
			{
				// Each room's custom properties must hold name, comment and lv of the cast types,
				// or the casts throw.
				Player player = new Player(room.name, (string)room.customProperties["name"], (string)room.customProperties["comment"], (int)room.customProperties["lv"], room.playerCount);
				m_playerList.Add(player);
			}

			// At most ROOM_LIST_MAX (30) players are kept; any later rooms are ignored.
			if(m_playerList.Count >= (ROOM_LIST_MAX)){ break;}
		}

		m_roomList = null;
	}

	private void UpdateList()
	{
		if(m_roomList == null){ return;}

		GetPlayerList();

		// Clamps the cursor when the list shrinks; an empty list leaves the cursor at 0.
		if(m_cursor >= m_playerList.Count)
		{
			m_cursor = m_playerList.Count - 1;
			if(m_cursor < 0){ m_cursor = 0; }
		}

		float posY = CURSOR_POS_OFS;

		for( int i = 0; i < m_playerList.Count; i++)
		{
			// Row objects are reused and only created when the list grows. Rows sit at y = 335 -
			// 60 * index, so the tenth row is at -205.
			if(i >= m_cursorList.Count)
			{
				GameObject obj = Instantiate(m_prefab) as GameObject;
				m_cursorList.Add(obj.transform.GetSafeComponent<LobbyPlayer>());
				obj.transform.parent = m_trRoot;
				m_cursorList[i].transform.localScale    = Vector3.one;
				m_cursorList[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
			}

			m_cursorList[i].name    = m_playerList[i].name + " (Lv" + m_playerList[i].lv + ")";
			m_cursorList[i].comment = m_playerList[i].comment;
			m_cursorList[i].transform.localPosition = new Vector3(0, posY, 0);

			if(i == m_cursor && isAct)
			{ 
				m_cursorList[i].isAct = true;
			}
			else
			{ 
				m_cursorList[i].isAct = false;
			}

			posY += CURSOR_SPAN;
		}

		// Rows beyond the new count are destroyed from the end, so the indices still to visit stay
		// valid.
		for( int i = m_cursorList.Count - 1; i >= m_playerList.Count; i--)
		{
			Destroy(m_cursorList[i].gameObject);
			m_cursorList.Remove(m_cursorList[i]);
		}

		m_updateTime = UPDATE_TIME;
	}

	private void ScrollList()
	{
		// Past index 9 the root scrolls to keep the cursor in view. Cursor 12 aims at y = 3 * 60 =
		// 180, and each call moves 20% of the remaining distance, which is 36 on the first call
		// from 0.
		if(m_cursor > SCROLL_CURSOR_NUM)
		{
			m_aimPosY = (m_cursor - SCROLL_CURSOR_NUM) * -CURSOR_SPAN;
		}
		else
		{
			m_aimPosY = 0.0f;
		}

		float ofsY = m_aimPosY - m_trRoot.transform.localPosition.y;
		ofsY *= SCROLL_SP;

		Vector3 pos = m_trRoot.transform.localPosition;
		pos.y += ofsY;
		m_trRoot.transform.localPosition = pos;
	}
}
