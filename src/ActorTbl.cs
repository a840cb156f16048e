/*
 * Provides fixed string tables, each a list of path-like names under "Actor/Figure:". The class
 * has no methods, so callers index the arrays directly.
 */
using UnityEngine;

/// <summary>
/// The fields are readonly references only: their elements can still be reassigned, and every
/// reader would see such a change.
/// </summary>
public class ActorTbl
{
	// 赤椿武器テーブル
	public static readonly string[] akatsubakiWeaponTbl =
	{
		"Actor/Figure:Wepon_Amazuki_polymsh",
		"Actor/Figure:Wepon_Karaware_polymsh"
	};

	// 赤椿ビームウイングテーブル
	public static readonly string[] akatsubakiBeamWingTbl =
	{
		"Actor/Figure:BeamWing_1_L_polymsh",
		"Actor/Figure:BeamWing_1_R_polymsh",
		"Actor/Figure:BeamWing_2_L_polymsh",
		"Actor/Figure:BeamWing_2_R_polymsh",
		"Actor/Figure:BeamWing_3_L_polymsh",
		"Actor/Figure:BeamWing_3_R_polymsh",
		"Actor/Figure:BeamWingC_1_L_polymsh",
		"Actor/Figure:BeamWingC_1_R_polymsh"
	};

	// 蒼天剛刀テーブル
	public static readonly string[] shenlongSwordTbl =
	{
		"Actor/Figure:Wepon_Soutengagetu_L_polymsh",
		"Actor/Figure:Wepon_Soutengagetu_R_polymsh"
	};

	// 蒼天双剛刀左テーブル
	public static readonly string[] shenlongSwordTwinLTbl =
	{
		"Actor/Figure:Wwapon_Soutengagetu_Twin_L_polymsh"
	};

	// 蒼天双剛刀右テーブル
	public static readonly string[] shenlongSwordTwinRTbl =
	{
		"Actor/Figure:Wwapon_Soutengagetu_Twin_R_polymsh"
	};

	// 内曲針テーブル
	public static readonly string[] uchiganeSwordTbl =
	{
		"Actor/Figure:Yumeututu_polymsh"
	};
}
