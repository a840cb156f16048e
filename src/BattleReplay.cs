/*
 * Records each actor's position, movement input, shield rate and key bits once per Record call
 * into a Body of rounds and turns, writes that body and a Head summary to ES2 storage, and plays a
 * stored replay back turn by turn. SetBegin picks the side from the configured battle mode: in
 * replay mode it loads the file named in the config and sets the round limit and both actor types
 * from its head; otherwise it starts an empty recording with one round. During playback the caller
 * reads players with GetReplayPlayer, calls Play to step to the next turn, and uses the GetIsEnd
 * checks and SetPlayNextRound to move through rounds. Every ES2 key is the file name plus FILE_TAG
 * plus a field suffix, and the settings are named from that same prefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleReplay : CmnBase
{
	//	replay version
	static readonly string REPLAY_VERSION = "300";
    /// <summary>
    /// The version is part of every saved file name, and LoadHead rejects any stored version other
    /// than REPLAY_VERSION, so files saved under another version are left out of headList.
    /// </summary>
    static readonly string FILE_NAME_BASE = "IsReplay" + REPLAY_VERSION;
    static readonly string FILE_FOOT			= ".rep";
	static readonly string FILE_TAG				= "?tag=";
	static readonly string FILE_TAG_SETTING		= "mySetingsTag";

	/// <summary>
	/// Summary kept under its own keys so LoadHeadList can list replays without reading per-turn
	/// data; fileName is filled only when loading.
	/// </summary>
	public class Head
	{
		public string	fileName	= string.Empty;
		public string	version		= REPLAY_VERSION;
		public int		mode		= 0;
		public string	playerName	= "NO NAME";
		public string	date		= string.Empty;
		/// <summary>
		/// Index 0 is the local actor and index 1 the enemy, the order SaveHead writes and SetBegin
		/// reads; the count also sets how many players LoadBody reads per turn.
		/// </summary>
		public List<int>playerTypeList  = new List<int>();
		/// <summary>
		/// Wins, then losses, of the recording player; SetBegin sums them into battleRoundMax.
		/// </summary>
		public List<int>playerPointList = new List<int>();
		public int		stageNum	= 0;
		public int		bgmNum		= 0;
	}

	public class Player
	{
		public Vector3	pos			= Vector3.zero;
		public Vector3	move		= Vector3.zero;
		public float	shieldRate	= 0.0f;
        /// <summary>
        /// Controller input bits, with 256 (bit 8) added by Record when the controller's isHigh is
        /// set.
        /// </summary>
        public uint     keyState    = 0;
    }
	public class Turn
    {
        public List<Player>     playerList  = new List<Player>();
    }
    public class Round
    {
        public List<Turn>       turnList    = new List<Turn>();
    }
	public class Body
	{
		public List<Round>      roundList = new List<Round>();
	}
    //	replay head
    static private List<Head>	m_headList = null;
	static public List<Head> headList { get { return m_headList; } }

	//	replay data
	private bool	m_isPlaying		= false;
	private Head	m_playHead		= null;
	private Body	m_playBody		= null;
	private int		m_playRound		= 0;
	/// <summary>
	/// Turn that GetReplayPlayer returns next; Play advances it and SetPlayNextRound resets it.
	/// </summary>
	private int		m_playTurn		= 0;

	private Head	m_recordHead	= null;
	private Body	m_recordBody	= null;
	/// <summary>
	/// Index into m_recordBody.roundList that Record appends turns to.
	/// </summary>
	private int		m_recordRound	= 0;
	private int		m_recordTurn	= 0;

	public void SetBegin()
	{
		CmnConfig config = CmnConfig.GetInstance();
		if (config.battleMode == CmnConfig.BATTLE_MODE.REPLAY)
		{
			m_isPlaying		= true;
			m_playRound		= 0;
			m_playTurn		= 0;
			Load(config.replayFileName);
			int nbBattle = 0;
			// Total points gives the battle count, e.g. 2 wins and 1 loss set a limit of 3.
			for (int idx = 0; idx < m_playHead.playerPointList.Count; idx++ )
			{
				nbBattle += m_playHead.playerPointList[idx];
			}
			config.battleRoundMax = nbBattle;
			config.actorTypeMyself = (ActorSpec.TYPE)m_playHead.playerTypeList[0];
			config.actorTypeEnemy = (ActorSpec.TYPE)m_playHead.playerTypeList[1];
		}
		else
		{
			m_isPlaying		= false;
			m_recordRound	= 0;
			m_recordTurn	= 0;
			m_recordBody	= new Body();
			// A first round is created up front so Record can index roundList[0] immediately.
			m_recordBody.roundList.Add(new Round());
		}
	}
	public void SetRecordNextRound()
	{
		if (CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.REPLAY ||
		    CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.DEMO)
		{
			return;
		}
		CmnBase.Assert(m_recordBody != null, "RecordBody is not initialized.");

		m_recordRound++;
		m_recordTurn	= 0;
		m_recordBody.roundList.Add(new Round());
	}
	public void Record(float _time, List<ActorController> _controllerList)
	{
		if(m_isPlaying)
		{
			return;
		}
		CmnBase.Assert(m_recordBody != null, "RecordBody is not initialized.");
		
		// Each call appends one new turn to the current round, so the turn count equals the number
		// of Record calls in that round.
		Round round = m_recordBody.roundList[m_recordRound];
		Turn turn = new Turn();
		round.turnList.Add(turn);

		for( int idx = 0 ; idx < _controllerList.Count; idx++ )
		{
			Player player = new Player();
			turn.playerList.Add(player);
			ActorController contorller = _controllerList[idx];
			player.pos			= contorller.transform.position;
			player.move			= contorller.inputKeyMove;
			player.shieldRate	= contorller.shieldRate;
            player.keyState     = contorller.inputKeyState;
			if (_controllerList[idx].isHigh)
			{
				player.keyState |= 256u;
			}
		}
		m_recordTurn++;
	}
	public void SetPlayNextRound()
	{
		// All turns of the round must have been stepped through by Play before moving to the next
		// round.
		CmnBase.Assert(m_playTurn == m_playBody.roundList[m_playRound].turnList.Count, "Replay Playing turn error.");
		m_playRound++;
		m_playTurn = 0;
	}
	public Head GetPlayHead()
	{
		return m_playHead;
	}
	/// <summary>
	/// Returns null rather than throwing when not playing or when the round, turn or player index
	/// is past the end, so a caller can treat null as no replay input.
	/// </summary>
	public Player GetReplayPlayer(int _playerNum)
	{
		if (!m_isPlaying)
		{
			return null;
		}
		if (m_playBody.roundList.Count <= m_playRound)
		{
			return null;
		}
		if (m_playBody.roundList[m_playRound].turnList.Count <= m_playTurn)
		{
			return null;
		}
		if (m_playBody.roundList[m_playRound].turnList[m_playTurn].playerList.Count <= _playerNum)
		{
			return null;
		}
		return m_playBody.roundList[m_playRound].turnList[m_playTurn].playerList[_playerNum];
	}
	public void Play(List<ActorController> _controllerList)
	{
		if (!m_isPlaying)
		{
			return;
        }
        // Players of the current turn must be read through GetReplayPlayer before this call moves
        // on.
        m_playTurn ++;
	}
	public bool GetIsEndPlayRound()
	{
        // Indexes the current round, so this is only valid while GetIsEndPlayBattle is false.
        if (m_playTurn < m_playBody.roundList[m_playRound].turnList.Count)
		{
			return false;
		}
		return true;
	}
	public bool GetIsEndPlayBattle()
	{
		if (m_playRound < m_playBody.roundList.Count)
		{
			return false;
		}
		return true;
	}
	//  記録
	public void Save()
	{
		if (!CmnConfig.GetInstance().gameSetting.isSaveReplay)
		{
			return;
		}
		// Saves only with the setting enabled and in tournament, practice or network mode.
		if ( CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.TOURNAMENT &&
		     CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.PRACTICE &&
		     CmnConfig.GetInstance().battleMode != CmnConfig.BATTLE_MODE.NETWORK )
		{
			return;
		}
		CmnBase.Assert(m_recordBody != null, "Battle is not recording.");

		// The timestamp is to the minute, so two saves in the same minute produce the same name
		// and the same keys.
		string tag		= FILE_NAME_BASE + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm") + FILE_FOOT;
		string tagFile	= tag + FILE_TAG;
		// Head and body are written with the same settings and key prefix, which Load rebuilds
		// from the file name alone.
		ES2Settings es2s = GetEs2Setting(tagFile);

		SaveHead(es2s, tagFile);
		SaveBody(es2s, tagFile);

		Log.Info("Save Replay :" + tag);
	}
	public void Load(string _fileName)
	{
		string tagFile	= _fileName + FILE_TAG;
		ES2Settings es2s = GetEs2Setting(tagFile);
		
		m_playHead = LoadHead(es2s, _fileName);
		// A missing or version-mismatched head leaves m_playBody null as well.
		if (m_playHead == null)
		{
			Log.Error("Load Replay Failure:" + _fileName);
			m_playBody = null;
			return;
		}
		m_playBody = LoadBody(es2s, tagFile);
        
		Log.Info("Load Replay :" + _fileName);
	}
	static ES2Settings GetEs2Setting(string _fileTag)
	{
		string fileTagSetting = _fileTag + FILE_TAG_SETTING;
		// Stored in PlayerPrefs without encryption; the settings name is the key prefix plus
		// FILE_TAG_SETTING.
		return new ES2Settings(fileTagSetting)
		{
			saveLocation =  ES2Settings.SaveLocation.PlayerPrefs,
			encrypt = false
		};
		
	}
	void SaveHead(ES2Settings _es2s, string _tag)
	{
		CmnConfig		config = CmnConfig.GetInstance();
		m_recordHead = new Head();
		m_recordHead.mode			= (int)(config.battleMode);
		m_recordHead.playerName		= config.playerSetting.name;
		m_recordHead.date			= DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
		m_recordHead.playerTypeList.Add((int)config.actorTypeMyself);
		m_recordHead.playerTypeList.Add((int)config.actorTypeEnemy);
		m_recordHead.playerPointList.Add(config.battleResultNbWin);
		// Losses are battles minus wins, e.g. 5 battles with 3 wins store [3, 2].
		m_recordHead.playerPointList.Add(config.battleResultNbBattle - config.battleResultNbWin);
		m_recordHead.stageNum		= config.battleRecord.stageNum;
		m_recordHead.bgmNum			= (int)(config.battleRecord.bgmNum);

		ES2.Save(REPLAY_VERSION		, _tag + "HeadVersion"		, _es2s);
		ES2.Save(m_recordHead.mode	, _tag + "HeadMode"			, _es2s);
		ES2.Save(m_recordHead.playerName, _tag + "HeadPlayerName", _es2s);
		ES2.Save(m_recordHead.date	, _tag + "HeadDate"			, _es2s);
		ES2.Save(m_recordHead.playerTypeList, _tag + "HeadPlayerType"		, _es2s);
		ES2.Save(m_recordHead.playerPointList, _tag + "HeadPlayerPoint"		, _es2s);
		ES2.Save(m_recordHead.stageNum, _tag + "StageNum"		, _es2s);
		ES2.Save(m_recordHead.bgmNum, _tag + "BgmNum"		, _es2s);
	}
	static Head LoadHead(ES2Settings _es2s, string _fileName)
	{
		string tagFile	= _fileName + FILE_TAG;
		// Missing file or version key returns null, which LoadHeadList and Load treat as no
		// replay.
		if (!ES2.Exists(_fileName) || !ES2.Exists(tagFile + "HeadVersion", _es2s))
		{
			return null;
		}
		string version = ES2.Load<string>(tagFile + "HeadVersion", _es2s);
		if (REPLAY_VERSION.CompareTo(version) != 0)
		{
			return null;
		}
		Head head = new Head();
		head.fileName	= _fileName;
		head.version	= version;
		head.mode		= ES2.Load<int>		(tagFile + "HeadMode"		, _es2s);
		head.playerName = ES2.Load<string>	(tagFile + "HeadPlayerName"	, _es2s);
		head.date		= ES2.Load<string>	(tagFile + "HeadDate"		, _es2s);
		head.playerTypeList	= ES2.LoadList<int>	(tagFile + "HeadPlayerType" , _es2s);
		head.playerPointList	= ES2.LoadList<int>(tagFile + "HeadPlayerPoint" , _es2s);
		head.stageNum = ES2.Load<int>(tagFile + "StageNum" , _es2s);
		head.bgmNum = ES2.Load<int>(tagFile + "BgmNum" , _es2s);
		return head;
	}

	void	SaveBody(ES2Settings _es2s, string _tag)
	{
		var body = m_recordBody;

        // Turns per round are stored so the flat lists below can be split back into rounds on
        // load.
        List<int> turnList = new List<int>();
        for (int round = 0; round < body.roundList.Count; round++)
        {
            turnList.Add(body.roundList[round].turnList.Count);
        }
        //	オーバーフロー（エラー）や重いのでガーっとSaveしてしまう
        List<Vector3>	posList		= new List<Vector3>();
		List<Vector3>	moveList	= new List<Vector3>();
		List<float>		srList		= new List<float>();
        List<UInt32>    ksList      = new List<UInt32>();
        // Flattened in round, turn, player order; with 2 players and 3 turns in round 0, round 1
        // turn 0 player 1 lands at index (3 + 0) × 2 + 1 = 7.
        for ( int round = 0; round < body.roundList.Count; round++ )
		{
			for ( int turn = 0; turn < body.roundList[round].turnList.Count; turn++ )
			{
				// Writes PLAYER_MAX entries per turn while LoadBody reads playerTypeList.Count
				// entries (2 from SaveHead), so these counts must match for the indices to line
				// up; each recorded turn must also hold at least PLAYER_MAX players.
				for ( int playerNum = 0; playerNum < CmnConfig.PLAYER_MAX; playerNum ++ )
				{
					Player player = body.roundList[round].turnList[turn].playerList[playerNum];
					posList.Add		(player.pos);
					moveList.Add	(player.move);
					srList.Add		(player.shieldRate);
                    ksList.Add      (player.keyState);
				}
			}
		}
		// Times only the ES2 writes, for the log line below.
		float time = Time.realtimeSinceStartup;
		ES2.Save( body.roundList.Count	, _tag + "RoundNum"	, _es2s );
        ES2.Save(turnList               , _tag + "TurnList"	, _es2s );
        ES2.Save(posList                , _tag + "PosList"	, _es2s );
		ES2.Save(moveList               , _tag + "MoveList"	, _es2s );
		ES2.Save(srList                 , _tag + "SrList"	, _es2s );
        ES2.Save(ksList                 , _tag + "KsList"	, _es2s );
		float saveTime = Time.realtimeSinceStartup - time;
		Log.Info("Save Replay Body End. Time:" + saveTime);
	}
	Body	LoadBody(ES2Settings _es2s, string _tag)
	{
		CmnBase.Assert (m_playHead != null, "PlayHead is not loaded." + _tag);
        var roundNum = ES2.Load<int> (_tag + "RoundNum", _es2s);

        var turnList = ES2.LoadList<int> (_tag + "TurnList", _es2s);
        // The stored round count must equal the length of the per-round turn list.
        CmnBase.Assert (roundNum == turnList.Count, "Error Record RoundNum :" + roundNum + "/" + turnList.Count);

        List<Vector3>	posList		= ES2.LoadList<Vector3> (_tag + "PosList", _es2s);
		List<Vector3>	moveList	= ES2.LoadList<Vector3> (_tag + "MoveList", _es2s);
		List<float>		srList		= ES2.LoadList<float>	(_tag + "SrList", _es2s);
        List<UInt32> ksList = ES2.LoadList<UInt32>(_tag + "KsList", _es2s);

        int	nbPlayer	= m_playHead.playerTypeList.Count;
		// Running index into the flat lists, advanced once per player in the same order SaveBody
		// wrote them.
		int nbSave		= 0;

		Body body = new Body();
		for ( int round = 0; round < roundNum; round ++ )
		{
			Round r = new Round();
            for ( int turn = 0; turn < turnList[round]; turn++ )
            {
                Turn t = new Turn();
                for (int playerNum = 0; playerNum < nbPlayer; playerNum++)
                {
                    t.playerList.Add(new Player());
                    t.playerList[playerNum].pos			= posList[nbSave];
                    t.playerList[playerNum].move		= moveList[nbSave];
                    t.playerList[playerNum].shieldRate	= srList[nbSave];
                    t.playerList[playerNum].keyState    = ksList[nbSave];
                    nbSave++;
                }
                r.turnList.Add(t);
            }
			body.roundList.Add(r);
		}
		Log.Info ("Load Replay Body End");
		return body;
	}

	//	リストの初期化
	public static void LoadHeadList()
	{
		m_headList = new List<Head>();
		Log.Info("HeadList Begin Loading");
		// Every file ending in FILE_FOOT under the ES2 root is tried; heads that fail LoadHead are
		// skipped.
		string[] files = ES2.GetFiles("./", "*" + FILE_FOOT);
		foreach(var elem in files)
		{
			Log.Info("LoadHead :" + elem);
			string tagFile	= elem + FILE_TAG;
			ES2Settings es2s = GetEs2Setting(tagFile);

			Head head = LoadHead(es2s, elem);
			if (head != null)
			{
				m_headList.Add(head);
			}
		}
	}
}
