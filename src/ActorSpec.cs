/*
 * Loads per-actor tuning data once, in the constructor, through XmlLoader from "Specs/ActorSpecs"
 * into a dictionary keyed by actor type. Each XML row's "name" is matched to a TYPE by enum name,
 * then the row's fields are parsed into a Spec. Bullet names go through the same name matching
 * into BulletSpec.TYPE. Attack objects and animation names are stored in arrays indexed by
 * ActorController.ATTACK_TYPE and ActorAnimation.STAT. The specs property hands out the finished
 * dictionary, while prefabTbl and the two MAX constants are static and need no instance.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ActorSpec
{
	/// <summary>
	/// Values run from 0 to 10 in declaration order. They double as indexes into prefabTbl and, in
	/// the constructor, as XML row indexes.
	/// </summary>
	public enum TYPE
	{
		NO,

		BYAKUSHIKI,

		AKATSUBAKI,

		BLUE_TEARS,

		SHENLONG,

		REVIVE,

		REGEN,

		M_LADY,

		UCHIGANE,

		GOLEM,

		MAX,

		/// <summary>
		/// USER_MAX shares GOLEM's value, 9, instead of adding a slot, so MAX stays 10.
		/// </summary>
		USER_MAX = GOLEM
	}

	/// <summary>
	/// ActorState starts down resistance and each attack energy at these values and caps them there
	/// while recharging.
	/// </summary>
	public static readonly float DOWN_RESIST_MAX = 1000.0f;
	public static readonly float ATTACK_ENERGY_MAX = 1000.0f;

    /// <summary>
    /// Indexed by (int)TYPE: ten entries for values 0 to 9. Index 0 (NO) holds a placeholder and
    /// GOLEM maps to the last path. A new TYPE needs an entry at the same position, or indexing
    /// past the end throws IndexOutOfRangeException.
    /// </summary>
    public static string[] prefabTbl = new string[]
    {
        "No",
        "Prefabs/Actors/ByakushikiPrefab",
        "Prefabs/Actors/AkatsubakiPrefab",
        "Prefabs/Actors/BlueTearsPrefab",
        "Prefabs/Actors/ShenlongPrefab",
        "Prefabs/Actors/RevivePrefab",
        "Prefabs/Actors/RegenPrefab",
        "Prefabs/Actors/MladyPrefab",
        "Prefabs/Actors/UchiganePrefab",
        "Prefabs/Actors/GolemPrefab"
    };

    /// <summary>
    /// Filled only by the constructor, with at most one Spec per TYPE. A type whose name never
    /// appears in the XML has no key, so indexing by it throws KeyNotFoundException.
    /// </summary>
    private Dictionary<TYPE, Spec> m_specs;

    /// <summary>
    /// Plain data record for one actor type, with all fields filled by the ActorSpec constructor.
    /// </summary>
    public class Spec
	{
		// 種類
		public ActorSpec.TYPE type;

		// キャラ名
		public string charaName;

		// 横移動抵抗
		public float resistRateHorizontal;

		// 縦移動抵抗
		public float resistRateVertical;

		// 移動パワー
		public float movePower;

		// 上方向移動パワー
		public float moveUpPower;

		// 下方向移動パワー
		public float moveDownPower;

		// 回転パワー
		public float rotatePower;

		// 近接距離
		public float closedLength;

		// 近接ダッシュパワー
		public float closedDashPower;

		// 寿命
		public int lifeMax;

		// ダウン抵抗回復
		public float recoverDownResist;

		// 攻撃エネルギー回復
		public float recoverL;
		/// <summary>
		/// Together with recoverL, these are the rates that ActorState multiplies by GetDeltaTime()
		/// each Update and adds to the left, center and right attack energies, capped at
		/// ATTACK_ENERGY_MAX.
		/// </summary>
		public float recoverC;
		public float recoverR;

		// 攻撃の種類
		public BulletSpec.TYPE attackL;
		/// <summary>
		/// Each is parsed from a bullet name; a name matching no BulletSpec.TYPE value becomes
		/// BulletSpec.TYPE.NO.
		/// </summary>
		public BulletSpec.TYPE attackC;
		public BulletSpec.TYPE attackR;
		public BulletSpec.TYPE attackTurboL;
		public BulletSpec.TYPE attackTurboC;
		public BulletSpec.TYPE attackTurboR;
		public BulletSpec.TYPE attackClosed;
		public BulletSpec.TYPE attackTurboClosed;

		// 攻撃オブジェクト
		public string[] atkObjs1;
		/// <summary>
		/// Same layout as atkObjs1: indexed by (int)ActorController.ATTACK_TYPE, with slot NO fixed
		/// to "NO".
		/// </summary>
		public string[] atkObjs2;

		// アニメーション
		public string[] anims;
	}

	/*************************************************************************/
	/*!
	 *  @brief	コンストラクタ
	 *
	 *  @param	なし
	 *
	 *  @retval	なし
	 */
	/*************************************************************************/
	public ActorSpec()
	{
		XmlLoader xmlLoader = new XmlLoader();
		xmlLoader.Load("Specs/ActorSpecs");


		// One pass per XML entry. A malformed number in any parsed field makes float.Parse or
		// int.Parse throw FormatException, which aborts the whole constructor.
		int nbType = xmlLoader.GetNbType();
		m_specs = new Dictionary<TYPE, Spec>();
		for (int idxType = 0; idxType < nbType; idxType++)
		{
			// データの種類を取得する
			TYPE type = GetActorType(xmlLoader.GetString(idxType, "name"));
			// The first occurrence of a name wins and later duplicates are skipped. The exception
			// is NO: unknown names also map to NO and always pass this test, so the NO entry is
			// rebuilt each time.
			if (!m_specs.ContainsKey(type) || type == TYPE.NO)
			{
				// データを格納する
				m_specs[type] = new Spec();
				m_specs[type].type = type;
				// Fields are read from row (int)type, not from idxType; the name only picks the
				// enum value. The data is correct only when XML row k describes the TYPE whose
				// value is k. E.g. a row named GOLEM at position 3 would store row 9's values
				// under GOLEM.
				m_specs[type].charaName = xmlLoader.GetString((int)type, "charaName");
				// InvariantCulture makes "0.5" parse as one half on any machine, where a locale
				// using a comma decimal separator would misread it.
				m_specs[type].resistRateHorizontal = float.Parse(xmlLoader.GetString((int)type, "resistRateHorizontal"), CultureInfo.InvariantCulture);
				m_specs[type].resistRateVertical = float.Parse(xmlLoader.GetString((int)type, "resistRateVertical"), CultureInfo.InvariantCulture);
				m_specs[type].movePower = float.Parse(xmlLoader.GetString((int)type, "movePower"), CultureInfo.InvariantCulture);
				m_specs[type].moveUpPower = float.Parse(xmlLoader.GetString((int)type, "moveUpPower"), CultureInfo.InvariantCulture);
				m_specs[type].moveDownPower = float.Parse(xmlLoader.GetString((int)type, "moveDownPower"), CultureInfo.InvariantCulture);
				m_specs[type].rotatePower = float.Parse(xmlLoader.GetString((int)type, "rotatePower"), CultureInfo.InvariantCulture);
				m_specs[type].closedLength = float.Parse(xmlLoader.GetString((int)type, "closedLength"), CultureInfo.InvariantCulture);
				m_specs[type].closedDashPower = float.Parse(xmlLoader.GetString((int)type, "closedDashPower"), CultureInfo.InvariantCulture);
				m_specs[type].lifeMax = int.Parse(xmlLoader.GetString((int)type, "lifeMax"));
				m_specs[type].recoverDownResist = float.Parse(xmlLoader.GetString((int)type, "recoverDownResist"), CultureInfo.InvariantCulture);
				m_specs[type].recoverL = float.Parse(xmlLoader.GetString((int)type, "recoverL"), CultureInfo.InvariantCulture);
				m_specs[type].recoverC = float.Parse(xmlLoader.GetString((int)type, "recoverC"), CultureInfo.InvariantCulture);
				m_specs[type].recoverR = float.Parse(xmlLoader.GetString((int)type, "recoverR"), CultureInfo.InvariantCulture);
				// Unmatched bullet names log an error and fall back to BulletSpec.TYPE.NO instead
				// of throwing, so loading continues.
				m_specs[type].attackL = GetBulletType(xmlLoader.GetString((int)type, "attackL"));
				m_specs[type].attackC = GetBulletType(xmlLoader.GetString((int)type, "attackC"));
				m_specs[type].attackR = GetBulletType(xmlLoader.GetString((int)type, "attackR"));
				m_specs[type].attackTurboL = GetBulletType(xmlLoader.GetString((int)type, "attackTurboL"));
				m_specs[type].attackTurboC = GetBulletType(xmlLoader.GetString((int)type, "attackTurboC"));
				m_specs[type].attackTurboR = GetBulletType(xmlLoader.GetString((int)type, "attackTurboR"));
				m_specs[type].attackClosed = GetBulletType(xmlLoader.GetString((int)type, "attackClosed"));
				m_specs[type].attackTurboClosed = GetBulletType(xmlLoader.GetString((int)type, "attackTurboClosed"));

				// Sized by ATTACK_TYPE.MAX so each attack kind has its own slot. Slot NO gets the
				// fixed "NO" string rather than XML data, and any ATTACK_TYPE value without a line
				// below stays null.
				m_specs[type].atkObjs1 = new string[(int)ActorController.ATTACK_TYPE.MAX];
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.NO] = "NO";
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.LEFT] = xmlLoader.GetString((int)type, "atkObjL1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.CENTER] = xmlLoader.GetString((int)type, "atkObjC1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.RIGHT] = xmlLoader.GetString((int)type, "atkObjR1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.LEFT_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboL1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.CENTER_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboC1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.RIGHT_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboR1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.CLOSED] = xmlLoader.GetString((int)type, "atkObjClosed1");
				m_specs[type].atkObjs1[(int)ActorController.ATTACK_TYPE.CLOSED_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboClosed1");
				m_specs[type].atkObjs2 = new string[(int)ActorController.ATTACK_TYPE.MAX];
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.NO] = "NO";
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.LEFT] = xmlLoader.GetString((int)type, "atkObjL2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.CENTER] = xmlLoader.GetString((int)type, "atkObjC2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.RIGHT] = xmlLoader.GetString((int)type, "atkObjR2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.LEFT_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboL2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.CENTER_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboC2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.RIGHT_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboR2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.CLOSED] = xmlLoader.GetString((int)type, "atkObjClosed2");
				m_specs[type].atkObjs2[(int)ActorController.ATTACK_TYPE.CLOSED_TURBO] = xmlLoader.GetString((int)type, "atkObjTurboClosed2");

				// Indexed by (int)ActorAnimation.STAT; any STAT value without a line below stays
				// null.
				m_specs[type].anims = new string[(int)ActorAnimation.STAT.MAX];
				m_specs[type].anims[(int)ActorAnimation.STAT.IDLE] = xmlLoader.GetString((int)type, "anmIdle");
				m_specs[type].anims[(int)ActorAnimation.STAT.MOVE_FORWARD] = xmlLoader.GetString((int)type, "anmMoveForward");
				m_specs[type].anims[(int)ActorAnimation.STAT.MOVE_RIGHT] = xmlLoader.GetString((int)type, "anmMoveRight");
				m_specs[type].anims[(int)ActorAnimation.STAT.MOVE_LEFT] = xmlLoader.GetString((int)type, "anmMoveLeft");
				m_specs[type].anims[(int)ActorAnimation.STAT.MOVE_UP] = xmlLoader.GetString((int)type, "anmMoveUp");
				m_specs[type].anims[(int)ActorAnimation.STAT.MOVE_DOWN] = xmlLoader.GetString((int)type, "anmMoveDown");
				m_specs[type].anims[(int)ActorAnimation.STAT.DASH] = xmlLoader.GetString((int)type, "anmDash");
				m_specs[type].anims[(int)ActorAnimation.STAT.GUARD] = xmlLoader.GetString((int)type, "anmGuard");
				m_specs[type].anims[(int)ActorAnimation.STAT.DAMAGE] = xmlLoader.GetString((int)type, "anmDamage");
				m_specs[type].anims[(int)ActorAnimation.STAT.DOWN] = xmlLoader.GetString((int)type, "anmDown");
				// The COMEBACK slot is read from the key "anmResporn", which must match the XML
				// key exactly.
				m_specs[type].anims[(int)ActorAnimation.STAT.COMEBACK] = xmlLoader.GetString((int)type, "anmResporn");
				m_specs[type].anims[(int)ActorAnimation.STAT.WIN] = xmlLoader.GetString((int)type, "anmWin");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_L_READY] = xmlLoader.GetString((int)type, "anmAtkLReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_L] = xmlLoader.GetString((int)type, "anmAtkL");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_LT_READY] = xmlLoader.GetString((int)type, "anmAtkLTReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_LT] = xmlLoader.GetString((int)type, "anmAtkLT");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_C_READY] = xmlLoader.GetString((int)type, "anmAtkCReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_C] = xmlLoader.GetString((int)type, "anmAtkC");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CT_READY] = xmlLoader.GetString((int)type, "anmAtkCTReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CT] = xmlLoader.GetString((int)type, "anmAtkCT");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_R_READY] = xmlLoader.GetString((int)type, "anmAtkRReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_R] = xmlLoader.GetString((int)type, "anmAtkR");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_RT_READY] = xmlLoader.GetString((int)type, "anmAtkRTReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_RT] = xmlLoader.GetString((int)type, "anmAtkRT");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CLOSED_READY] = xmlLoader.GetString((int)type, "anmAtkClosedReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CLOSED] = xmlLoader.GetString((int)type, "anmAtkClosed");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CLOSEDT_READY] = xmlLoader.GetString((int)type, "anmAtkClosedTReady");
				m_specs[type].anims[(int)ActorAnimation.STAT.ATK_CLOSEDT] = xmlLoader.GetString((int)type, "anmAtkClosedT");
			}
		}

		// The count is appended with no separator, e.g. ten types log as "Actor specs loaded.10".
		Log.Info("Actor specs loaded." + m_specs.Count);
	}

	/*************************************************************************/
	/*!
	 *  @brief	仕様を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	Dictionary<ActorSpec.TYPE, Spec>	仕様リスト
	 */
	/*************************************************************************/
	public Dictionary<ActorSpec.TYPE, Spec> specs
	{
		// Returns the live dictionary, not a copy, so a caller's changes are seen by every other
		// user of this ActorSpec.
		get
		{
			return m_specs;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	アクタタイプを取得する
	 *
	 *  @param	string	タイプ名
	 *
	 *  @retval	ActorSpec.TYPE	アクタタイプ
	 */
	/*************************************************************************/
	private ActorSpec.TYPE GetActorType(string _type)
	{
		// データを取得する
		for (int loop = 0; loop < (int)TYPE.MAX; loop++)
		{
			// Linear search over values 0 to MAX-1, comparing against each value's enum name. It
			// relies on TYPE values being contiguous from 0.
			ActorSpec.TYPE type = (ActorSpec.TYPE)loop;
			// String.CompareTo is case-sensitive, so "GOLEM" matches but "Golem" falls through to
			// NO.
			if (_type.CompareTo(type.ToString()) == 0)
			{
				return type;
			}
		}

		// Unknown names are logged and mapped to NO rather than throwing, and the constructor then
		// treats the row as a NO row.
		Log.Error("Can't find Actor Type. :" + _type);

		return ActorSpec.TYPE.NO;
	}

	/*************************************************************************/
	/*!
	 *  @brief	攻撃タイプを取得する
	 *
	 *  @param	string	タイプ名
	 *
	 *  @retval	BulletSpec.TYPE	攻撃タイプ
	 */
	/*************************************************************************/
	private BulletSpec.TYPE GetBulletType(string _type)
	{
		// データを取得する
		for (int loop = 0; loop < (int)BulletSpec.TYPE.MAX; loop++)
		{
			// Same name-to-enum search as GetActorType, over BulletSpec.TYPE values 0 to MAX-1.
			BulletSpec.TYPE type = (BulletSpec.TYPE)loop;
			if (_type.CompareTo(type.ToString()) == 0)
			{
				return type;
			}
		}

		Log.Error("Can't find Bullet Type. :" + _type);

		return BulletSpec.TYPE.NO;
	}
}
