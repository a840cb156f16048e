/*
 * Turns a raw text reply into a list of Log entries by splitting the text on fixed key markers
 * instead of parsing it as JSON. Parse takes each record after a userName marker and cuts out its
 * name, message and date. It rewrites tagged system messages into localized templates, filling
 * their name and level placeholders from fields separated by STR_SPLIT. GetLastId reads one
 * integer field from the same kind of text, and SetError wraps a failure text as a one-entry list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyMessageParser
{
	public class Log
	{
		public string	name;
		public string	message;
		public DateTime	time;

		public Log(string _name, string _mes, DateTime _time)
		{
			name	= _name;
			message = _mes;
			time	= _time;
		}
	}

	public static readonly string	STR_SPLIT = "[;;]";
	public static readonly string[]	SPLITTER  = new string[] { STR_SPLIT };

	public static readonly string SYSTEM_COLOR			= "[E5004F]";
	public static readonly string RESULT_COLOR			= "[FF72A3]";

	public static readonly string TAG_LOGIN				= "[LoginMessage]";
	public static readonly string TAG_LOGOUT			= "[LogoutMessage]";
	public static readonly string TAG_BATTLE_BEGIN		= "[BeginBattle]";
	public static readonly string TAG_BATTLE_RESULT		= "[BattleResult]";

	public static readonly string TAG_NAME1				= "[TabName1]";
	public static readonly string TAG_NAME2				= "[TabName2]";
	public static readonly string TAG_LEVEL1			= "[TabLevel1]";
	public static readonly string TAG_LEVEL2			= "[TabLevel2]";

	public static readonly string MES_LOGIN				= SYSTEM_COLOR + TAG_NAME1 + "さん(Lv" + TAG_LEVEL1 + ")がログインしました";
	public static readonly string MES_LOGIN_EN			= SYSTEM_COLOR + TAG_NAME1 + "(Lvl" + TAG_LEVEL1 + ") log in.";
	public static readonly string MES_LOGOUT			= SYSTEM_COLOR + TAG_NAME1 + "さん(Lv" + TAG_LEVEL1 + ")がログアウトしました";
	public static readonly string MES_LOGOUT_EN			= SYSTEM_COLOR + TAG_NAME1 + "(Lvl" + TAG_LEVEL1 + ") log out.";
	public static readonly string MES_BATTLE_BEGIN		= SYSTEM_COLOR + TAG_NAME1 + "さん(Lv" + TAG_LEVEL1 + ")対" + TAG_NAME2 + "さん(Lv" + TAG_LEVEL2 + ")の対戦が開始されました";
	public static readonly string MES_BATTLE_BEGIN_EN	= SYSTEM_COLOR + "Begin a battle between " + TAG_NAME1 + "(Lvl" + TAG_LEVEL1 + ") and " + TAG_NAME2 + "(Lvl" + TAG_LEVEL2 + ").";
	public static readonly string MES_BATTLE_RESULT		= SYSTEM_COLOR + TAG_NAME1 + "さん(Lv" + TAG_LEVEL1 + ")が" + TAG_NAME2 + "さん(Lv" + TAG_LEVEL2 + ")に勝利しました";
	public static readonly string MES_BATTLE_RESULT_EN	= SYSTEM_COLOR + "Winner " + TAG_NAME1 + "(Lvl" + TAG_LEVEL1 + ") / Loser " + TAG_NAME2 + "(Lvl" + TAG_LEVEL2 + ").";


	public static List<Log> Parse(string _log)
	{
		// Each piece after the first begins with a user name value; the first piece holds whatever
		// comes before the first record.
		string[] str = new string[]{"userName\":\""};
		string[] ret = _log.Split(str, StringSplitOptions.None);
		if(ret.Length == 0)
		{ 
			return SetError("Can't received message.");
		}
		if(!ret[0].Contains("messageList"))
		{ 
			return SetError("Unknown Messages.");
		}
		
		List<Log> logDate = new List<Log>();

		string[] str0 = new string[]{"message\":\"", "date\":\""};
		string[] str1 = new string[]{"\","};
		string[] str2 = new string[]{"\""};

		// Walking from the last piece down to index 1 returns the entries in reverse of their
		// order in the text; index 0 is skipped.
		for(int i = ret.Length - 1; i > 0; i--)
		{
			// For a piece like abc","message":"hi","date":"..., the split gives a name part, a
			// message part and a date part. Cutting each at the next quote yields name abc and
			// message hi. Fewer than three parts makes the indexing throw.
			string[] str3 = ret[i].Split(str0, StringSplitOptions.None);

			string[] nameScript  = str3[0].Split(str1, StringSplitOptions.None);
			string[] mesScript   = str3[1].Split(str1, StringSplitOptions.None);
			string[] timeScript  = str3[2].Split(str2, StringSplitOptions.None);

			string name	= nameScript[0];

			string mes  = mesScript[0];
			string time = timeScript[0];

			// The tag checks are separate ifs, not else-if, so each later check runs on the text
			// already rewritten. In EN, [LoginMessage]abc[;;]5 becomes the template filled as
			// abc(Lvl5) log in. The color tag is then prefixed again, even when fewer than two
			// fields came.
			if(mes.Contains(TAG_LOGIN))
			{ 
				mes = mes.Replace(TAG_LOGIN, string.Empty);
				string[] arg = mes.Split(SPLITTER, StringSplitOptions.None);
				if(arg.Length >= 2)
				{
					if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
					{
						mes =  MES_LOGIN_EN;
					}
					else
					{
						mes =  MES_LOGIN;
					}

					mes = mes.Replace(TAG_NAME1,  arg[0]);
					mes = mes.Replace(TAG_LEVEL1, arg[1]);
				}
				mes = SYSTEM_COLOR + mes;
				name= SYSTEM_COLOR + "SYSTEM";
			}

			if(mes.Contains(TAG_LOGOUT))
			{ 
				mes = mes.Replace(TAG_LOGOUT, string.Empty);
				string[] arg = mes.Split(SPLITTER, StringSplitOptions.None);
				if(arg.Length >= 2)
				{
					if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
					{
						mes =  MES_LOGOUT_EN;
					}
					else
					{
						mes =  MES_LOGOUT;
					}

					mes = mes.Replace(TAG_NAME1,  arg[0]);
					mes = mes.Replace(TAG_LEVEL1, arg[1]);
				}
				mes = SYSTEM_COLOR + mes;
				name= SYSTEM_COLOR + "SYSTEM";
			}

			if(mes.Contains(TAG_BATTLE_BEGIN))
			{ 
				mes = mes.Replace(TAG_BATTLE_BEGIN, string.Empty);
				string[] arg = mes.Split(SPLITTER, StringSplitOptions.None);
				if(arg.Length >= 4)
				{
					if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
					{
						mes =  MES_BATTLE_BEGIN_EN;
					}
					else
					{
						mes =  MES_BATTLE_BEGIN;
					}

					mes = mes.Replace(TAG_NAME1,  arg[0]);
					mes = mes.Replace(TAG_LEVEL1, arg[1]);
					mes = mes.Replace(TAG_NAME2,  arg[2]);
					mes = mes.Replace(TAG_LEVEL2, arg[3]);
				}
				mes = RESULT_COLOR + mes;
				name= RESULT_COLOR + "SYSTEM";
			}

			// Here the color tag is prefixed before splitting, so field 0 carries it along with
			// any text before the first separator. Names and levels come from fields 1 to 4, so
			// five fields are required.
			if(mes.Contains(TAG_BATTLE_RESULT))
			{ 
				mes = RESULT_COLOR + mes.Replace(TAG_BATTLE_RESULT, string.Empty);
				string[] arg = mes.Split(SPLITTER, StringSplitOptions.None);
				if(arg.Length >= 5)
				{
					if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
					{
						mes =  MES_BATTLE_RESULT_EN;
					}
					else
					{
						mes =  MES_BATTLE_RESULT;
					}

					mes = mes.Replace(TAG_NAME1,  arg[1]);
					mes = mes.Replace(TAG_LEVEL1, arg[2]);
					mes = mes.Replace(TAG_NAME2,  arg[3]);
					mes = mes.Replace(TAG_LEVEL2, arg[4]);
				}
				mes = RESULT_COLOR + mes;
				name= RESULT_COLOR + "SYSTEM";
			}

			// DateTime.Parse throws on date text it cannot read, and Parse then returns no list.
			logDate.Add(new Log(name, mes, DateTime.Parse(time)));
		}

		return logDate; 
	}

	private static List<Log> SetError(string _error)
	{
		List<Log> list = new List<Log>();
		list.Add( new Log("SYSTEM", "[ff0000]" + _error, DateTime.Now) );
		return list;
	}

	public static int GetLastId(string _log)
	{
		string[] str = new string[]{"\"lastedId\":"};
		string[] ret = _log.Split(str, StringSplitOptions.None);

		// Both zero and several occurrences of the key return 0. Otherwise the text up to the
		// first closing brace must be an integer alone: "lastedId":42} gives 42, while other
		// fields before the brace make int.Parse throw.
		if(ret.Length != 2){ return 0;}

		string[] sct = ret[1].Split('}');
		return int.Parse(sct[0]);
	}
}
