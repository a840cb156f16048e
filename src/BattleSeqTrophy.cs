/*
 * Finds, records and shows trophies earned in the last battle. On enable, SetTrophyList keeps
 * asking GetGetting for the next earned trophy, marks each one in the player's trophy flags and
 * collects it; with none, it ends at once and deactivates. Otherwise Update shows them one after
 * another. OPEN calls SetTrophy for sprites, animations and sound. WAIT holds until END_TIME
 * passes or decide is pressed. CLOSE plays the close animations, then advances m_showNum and
 * returns to OPEN or ends. Marking each trophy before the next query is what lets GetGetting move
 * on, because it skips anything already flagged.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleSeqTrophy : CmnBase
{
	private enum STEP
	{
		NO = 0,
		OPEN,
		WAIT,
		CLOSE,

		END,

		MAX
	}

	public Animation m_iconAnim;
	public Animation m_baseAnim;
	public string m_iconOpenAnimName;
	public string m_iconCloseAnimName;
	public string m_baseOpenAnimName;
	public string m_baseCloseAnimName;
	public UISprite m_title;
	public UISprite m_info;

	private STEP m_step;
	private STEP m_stepHis;
	private float m_stepTime;

	private readonly float END_TIME = 5f;
	private readonly float CLOSE_TIME = 0.2f;

	/// <summary>
	/// Index into m_trophyList of the trophy now on screen.
	/// </summary>
	private int m_showNum;

	private List<MenuTrophyTbl.TYPE> m_trophyList;

	public bool isFinish { get { return m_step == STEP.END; } }

	void OnEnable()
	{
		SetTrophyList();
		if( m_trophyList.Count == 0 )
		{
			// With no new trophies, isFinish is true right away, so callers need not wait a frame.
			m_step = STEP.END;
			gameObject.SetActive( false );
			return;
		}

		m_step = STEP.OPEN;
		m_stepTime = 0f;
		m_showNum = 0;
	}

	void Update()
	{
		if( m_step != m_stepHis )
		{
			// When CLOSE returns to OPEN, m_stepHis is still CLOSE, so this entry branch runs
			// again and SetTrophy loads the next trophy.
			m_stepHis = m_step;
			m_stepTime = 0f;
			switch( m_step )
			{
			case STEP.OPEN:
				if( m_showNum < m_trophyList.Count ) SetTrophy();
				else m_step = STEP.END;
				break;

			case STEP.WAIT:
				break;
			case STEP.CLOSE:
				break;
			case STEP.END:
				break;
			}
		}

		switch( m_step )
		{
		case STEP.OPEN:
			// Only the base animation gates opening; the icon animation is not checked.
			if( !m_baseAnim.isPlaying ) m_step = STEP.WAIT;
			break;
		case STEP.WAIT:
			if( m_stepTime > END_TIME || CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
			{
				m_step = STEP.CLOSE;
				m_iconAnim.Play( m_iconCloseAnimName );
				m_baseAnim.Play( m_baseCloseAnimName );
			}
			break;
		case STEP.CLOSE:
			if( !m_baseAnim.isPlaying && m_stepTime > CLOSE_TIME )
			{
				// With three trophies, m_showNum goes 0, 1, 2, and reaching 3 ends the sequence
				// and deactivates the object.
				++m_showNum;
				if( m_showNum < m_trophyList.Count ) m_step = STEP.OPEN;
				else
				{
					m_step = STEP.END;
					gameObject.SetActive( false );
				}
			}
			break;
		}
		m_stepTime += GetDeltaTime();
	}

	private void SetTrophy()
	{
		Assert( m_showNum < m_trophyList.Count, "ShowNum Error" );
		// The trophy's enum value is the index into the title and info sprite-name tables.
		int type = (int)m_trophyList[m_showNum];
		// EN uses the En tables; every other language uses the default tables.
		if( MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN )
		{
			m_title.spriteName = MenuTrophyTbl.titleEnTbl[type];
			m_info.spriteName = MenuTrophyTbl.infoEnTbl[type];
		}
		else
		{
			m_title.spriteName = MenuTrophyTbl.titleTbl[type];
			m_info.spriteName = MenuTrophyTbl.infoTbl[type];
		}

		m_iconAnim.Play( m_iconOpenAnimName );
		m_baseAnim.Play( m_baseOpenAnimName );
		SoundManager.GetInstance().PlaySe( "se_battle_result_trophy", 0f );
	}

	private void SetTrophyList()
	{
		// A fresh list is built on each enable, so trophies from an earlier run are not shown
		// again.
		m_trophyList = new List<MenuTrophyTbl.TYPE>();
		MenuTrophyTbl.TYPE getting = GetGetting();
		// TYPE.Max serves as the "nothing more" value from GetGetting.
		while( getting < MenuTrophyTbl.TYPE.Max )
		{
			m_trophyList.Add( getting );
			// Caps the loop. Once the list exceeds TYPE.Max entries, the last trophy is logged and
			// the loop stops; that entry stays in the list but is not marked.
			if( m_trophyList.Count > (int)MenuTrophyTbl.TYPE.Max )
			{
				Log.Error( "Trophy GetType Error. :" + getting );
				getting = MenuTrophyTbl.TYPE.Max;
			}
			else
			{
				// The flag is written here, before any display, so the trophy counts as earned
				// even if the sequence is never shown to the end.
				MonoSingleton<CmnConfig>.GetInstance().playerSetting.trophyList[(int)getting] = true;
				getting = GetGetting();
			}
		}
	}

	/// <summary>
	/// Returns the first trophy, in a fixed order, whose condition holds and whose flag is still
	/// false. The order is tournament, player level, network, then score; TYPE.Max means none.
	/// </summary>
	private MenuTrophyTbl.TYPE GetGetting()
	{
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		CmnConfig.PlayerSetting playerConfig = config.playerSetting;
		CmnConfig.BattleRecord battleRecord = config.battleRecord;
		if( config.battleMode == CmnConfig.BATTLE_MODE.DEMO ||
			config.battleMode == CmnConfig.BATTLE_MODE.REPLAY )
		{
			// Demo and replay battles never award trophies.
			return MenuTrophyTbl.TYPE.Max;
		}

		// Tournament
		//-------------------------
		if( config.battleMode == CmnConfig.BATTLE_MODE.TOURNAMENT &&
			battleRecord.tournamentBattleNum == CmnConfig.TOURNAMENT_BATTLE_MAX )
		{
			// 優勝
			if( battleRecord.isWin )
			{
				// Tournament trophies are checked only when tournamentBattleNum equals
				// TOURNAMENT_BATTLE_MAX; a difficulty outside these three cases awards none here.
				switch( config.gameSetting.difficulty )
				{
				case CmnConfig.DIFFICULTY.NORMAL:
					// The winner tables are indexed by the player's own actor type, giving one
					// trophy per fighter and difficulty.
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.tournamentNorm[(int)config.actorTypeMyself]] ) return MenuTrophyTbl.tournamentNorm[(int)config.actorTypeMyself];
					break;
				case CmnConfig.DIFFICULTY.HARD:
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.tournamentHard[(int)config.actorTypeMyself]] ) return MenuTrophyTbl.tournamentHard[(int)config.actorTypeMyself];
					break;
				case CmnConfig.DIFFICULTY.EX:
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.tournamentEx[(int)config.actorTypeMyself]] ) return MenuTrophyTbl.tournamentEx[(int)config.actorTypeMyself];
					break;
				}
			}

			// 完全試合
			if( battleRecord.isTournamentPerfect )
			{
				// The perfect-run trophy is checked after the winner trophy, so both can be
				// returned on successive calls.
				switch( config.gameSetting.difficulty )
				{
				case CmnConfig.DIFFICULTY.NORMAL:
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PerfectNorm] ) return MenuTrophyTbl.TYPE.PerfectNorm;
					break;
				case CmnConfig.DIFFICULTY.HARD:
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PerfectHard] ) return MenuTrophyTbl.TYPE.PerfectHard;
					break;
				case CmnConfig.DIFFICULTY.EX:
					if( !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PerfectEx] ) return MenuTrophyTbl.TYPE.PerfectEx;
					break;
				}
			}
		}

		// Player
		//-------------------------
		if( playerConfig.level >= 50 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv50] ) return MenuTrophyTbl.TYPE.PlayerLv50;
		// Together with the Lv50 check above, thresholds run high to low. A level 35 player with
		// none earned gets Lv30 first, then Lv20, Lv10, Lv5 and Lv2 on later calls.
		if( playerConfig.level >= 30 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv30] ) return MenuTrophyTbl.TYPE.PlayerLv30;
		if( playerConfig.level >= 20 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv20] ) return MenuTrophyTbl.TYPE.PlayerLv20;
		if( playerConfig.level >= 10 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv10] ) return MenuTrophyTbl.TYPE.PlayerLv10;
		if( playerConfig.level >= 5 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv5] ) return MenuTrophyTbl.TYPE.PlayerLv5;
		if( playerConfig.level >= 2 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.PlayerLv2] ) return MenuTrophyTbl.TYPE.PlayerLv2;

		// Net
		//-------------------------
		if( config.battleMode == CmnConfig.BATTLE_MODE.NETWORK )
		{
			// 初接続
			if( !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLogin] ) return MenuTrophyTbl.TYPE.NetLogin;

			// 勝利回数
			if( playerConfig.nbWinNet >= 10 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetWin10] ) return MenuTrophyTbl.TYPE.NetWin10;
			// With 12 net wins and neither flag set, NetWin10 comes first and NetWin5 on the next
			// call.
			if( playerConfig.nbWinNet >= 5 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetWin5] ) return MenuTrophyTbl.TYPE.NetWin5;

			// 連続勝利
			if( playerConfig.nbWinNetCont >= 5 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCont5] ) return MenuTrophyTbl.TYPE.NetCont5;
			// The same pattern for consecutive wins: 5 or more yields NetCont5, then NetCont3.
			if( playerConfig.nbWinNetCont >= 3 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCont3] ) return MenuTrophyTbl.TYPE.NetCont3;

			// キャラで勝利
			if( battleRecord.isWin )
			{
				// On a win, the per-fighter table entry comes first, then the fighter-specific
				// trophy below, then the matchup trophies against a given enemy.
				if( !playerConfig.trophyList[(int)MenuTrophyTbl.netWin[(int)config.actorTypeMyself]] ) return MenuTrophyTbl.netWin[(int)config.actorTypeMyself];

				if( config.actorTypeMyself == ActorSpec.TYPE.BYAKUSHIKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetIchika] ) return MenuTrophyTbl.TYPE.NetIchika;
				if( config.actorTypeMyself == ActorSpec.TYPE.AKATSUBAKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetHouki] ) return MenuTrophyTbl.TYPE.NetHouki;
				if( config.actorTypeMyself == ActorSpec.TYPE.BLUE_TEARS && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCecilia] ) return MenuTrophyTbl.TYPE.NetCecilia;
				if( config.actorTypeMyself == ActorSpec.TYPE.SHENLONG && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLingyin] ) return MenuTrophyTbl.TYPE.NetLingyin;
				if( config.actorTypeMyself == ActorSpec.TYPE.REVIVE && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCharlotte] ) return MenuTrophyTbl.TYPE.NetCharlotte;
				if( config.actorTypeMyself == ActorSpec.TYPE.REGEN && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLaura] ) return MenuTrophyTbl.TYPE.NetLaura;
				if( config.actorTypeMyself == ActorSpec.TYPE.M_LADY && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetTatenashi] ) return MenuTrophyTbl.TYPE.NetTatenashi;
				if( config.actorTypeMyself == ActorSpec.TYPE.UCHIGANE && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetKanzashi] ) return MenuTrophyTbl.TYPE.NetKanzashi;

				// Matchup trophies need both the player's and the enemy's actor types to match.
				if( config.actorTypeMyself == ActorSpec.TYPE.AKATSUBAKI && config.actorTypeEnemy == ActorSpec.TYPE.SHENLONG && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetHoukiLingyin] ) return MenuTrophyTbl.TYPE.NetHoukiLingyin;
				if( config.actorTypeMyself == ActorSpec.TYPE.BLUE_TEARS && config.actorTypeEnemy == ActorSpec.TYPE.BYAKUSHIKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCeciliaIchika] ) return MenuTrophyTbl.TYPE.NetCeciliaIchika;
				if( config.actorTypeMyself == ActorSpec.TYPE.SHENLONG && config.actorTypeEnemy == ActorSpec.TYPE.AKATSUBAKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLingyinHouki] ) return MenuTrophyTbl.TYPE.NetLingyinHouki;
				if( config.actorTypeMyself == ActorSpec.TYPE.REVIVE && config.actorTypeEnemy == ActorSpec.TYPE.REGEN && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetCharlotteLaura] ) return MenuTrophyTbl.TYPE.NetCharlotteLaura;
				if( config.actorTypeMyself == ActorSpec.TYPE.BYAKUSHIKI && config.actorTypeEnemy == ActorSpec.TYPE.REGEN && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetIchikaLaura] ) return MenuTrophyTbl.TYPE.NetIchikaLaura;
				if( config.actorTypeMyself == ActorSpec.TYPE.M_LADY && config.actorTypeEnemy == ActorSpec.TYPE.BYAKUSHIKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetTatenashiIchika] ) return MenuTrophyTbl.TYPE.NetTatenashiIchika;
				if( config.actorTypeMyself == ActorSpec.TYPE.UCHIGANE && config.actorTypeEnemy == ActorSpec.TYPE.BYAKUSHIKI && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetKanzashiIchika] ) return MenuTrophyTbl.TYPE.NetKanzashiIchika;
			}

			// レベル差
			if( battleRecord.isWin && config.playerLvEnemy >= playerConfig.level + 3 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLv3Up] ) return MenuTrophyTbl.TYPE.NetLv3Up;
			// With own level 20, NetLv3Up needs a win against level 23 or higher, and NetLv3Down
			// needs a loss to level 17 or lower.
			if( !battleRecord.isWin && config.playerLvEnemy <= playerConfig.level - 3 && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.NetLv3Down] ) return MenuTrophyTbl.TYPE.NetLv3Down;
		}

		// Score
		//-------------------------
		if( battleRecord.shieldMin < 0.05f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.Shield5] ) return MenuTrophyTbl.TYPE.Shield5;
		// A shieldMin of 0.03 meets both limits, giving Shield5 first and Shield10 on the next
		// call.
		if( battleRecord.shieldMin < 0.10f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.Shield10] ) return MenuTrophyTbl.TYPE.Shield10;

		if( battleRecord.timeMin < 5f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.TimeLimit5] ) return MenuTrophyTbl.TYPE.TimeLimit5;
		// A timeMin of 4 meets both limits, giving TimeLimit5 first, then TimeLimit10.
		if( battleRecord.timeMin < 10f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.TimeLimit10] ) return MenuTrophyTbl.TYPE.TimeLimit10;

		// Here the looser check comes first: a timeMax above BATTLE_TIME_MAX minus 15 meets both,
		// giving TimeMin30 first and TimeMin15 next.
		if( battleRecord.timeMax > CmnConfig.BATTLE_TIME_MAX - 30f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.TimeMin30] ) return MenuTrophyTbl.TYPE.TimeMin30;
		if( battleRecord.timeMax > CmnConfig.BATTLE_TIME_MAX - 15f && !playerConfig.trophyList[(int)MenuTrophyTbl.TYPE.TimeMin15] ) return MenuTrophyTbl.TYPE.TimeMin15;

		return MenuTrophyTbl.TYPE.Max;
	}
}
