/*
 * Static battle data: sprite-name prefixes for the number and round fonts, and a stage table that
 * pairs a scene name, a cubemap name and a shielded flag.
 */
using UnityEngine;

public class BattleTbl
{
	public class Stage
	{
		public string scene;
		public string cubemap;
		public bool isShielded;
		public Stage( string _scene, string _cubemap, bool _isShielded )
		{
			scene = _scene;
			cubemap = _cubemap;
			isShielded = _isShielded;
		}
	}

	static public readonly string fontNumSprHead = "BattleFontNum";
	static public readonly string fontRoundSprHead = "BattleBeginFont";
	/// <summary>
	/// Eight entries, several repeating the same scene; only the last one has isShielded set.
	/// </summary>
	static public readonly Stage[] stageTbl =
	{
		new Stage( "stageA_sun_pbr", "stage1_sun_cubemap", false ),
		new Stage( "stageA_sun_pbr", "stage1_sun_cubemap", false ),
		new Stage( "stageB_red_pbr", "stage5_red_cubemap", false ),
		new Stage( "stageC_night_pbr", "stage7_night_cubemap", false ),
		new Stage( "stageA_sun_pbr", "stage1_sun_cubemap", false ),
		new Stage( "stageA_sun_pbr", "stage1_sun_cubemap", false ),
		new Stage( "stageB_red_pbr", "stage5_red_cubemap", false ),
		new Stage( "stageC_night_pbr", "stage7_night_cubemap", true )
	};
}
