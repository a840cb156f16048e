/*
 * Builds a table of bullet parameters, keyed by bullet type, from the XML resource
 * "Specs/BulletSpecs" when a BulletSpec is constructed. Each XML row names its type with the exact
 * text of a TYPE member. GetBulletType resolves that text, and the constructor parses the row's
 * columns into a new Spec. Callers then read the finished table through specs, which returns the
 * same dictionary that holds the loaded entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class BulletSpec {
	/// <summary>
	/// Member names double as the row names in the XML data, so renaming a member stops its row
	/// from loading. MAX only bounds the lookup loop, and NO is the fallback for names that don't
	/// match.
	/// </summary>
	public enum TYPE {
		NO,
		BT_RAPID,
		BT_BT_BEAM,
		BT_SL_BEAM,
		BT_MISSILE,
		BT_LASER,
		BT_FULL,
		BT_SWORD,
		SR_WB_N,
		SR_WB_L,
		SR_CANNON_N,
		SR_CANNON_L,
		SR_AIC,
		SR_FULL,
		SR_SWORD,
		RR_MG_N,
		RR_MG_L,
		RR_AC_N,
		RR_AC_L,
		RR_SG_N,
		RR_SG_L,
		RR_SWORD,
		RR_PILE,
		AT_ER_N,
		AT_ER_L,
		AT_BL_L,
		AT_CURE,
		AT_SL_N,
		AT_SL_L,
		AT_SWORD,
		SL_RH_S,
		SL_RH_N,
		SL_RH_L,
		SL_RH_L_W,
		SL_TR_R,
		SL_TR_L,
		SL_SWORD,
		SL_DOUBLE,
		BS_PG_S,
		BS_PG_N,
		BS_PG_L,
		BS_DD,
		BS_SWORD,
		BS_SP,
		UN_SR_N,
		UN_SR_L,
		UN_ML_L,
		UN_ML_R,
		UN_YA_L,
		UN_YA_R,
		UN_SWORD,
		GL_RAPID,
		GL_HD_BEAM,
		GL_CN_N,
		GL_CN_L,
		GL_SC_N,
		GL_SC_L,
		GL_SWORD,
		ML_GG_S,
		ML_GG_L,
		ML_GD,
		ML_CP_N,
		ML_CP_L,
		ML_SWORD,
		ML_LANCE,
		MAX
	}
	/// <summary>
	/// Holds one row of bullet data. The three cost fields are checked together against the actor's
	/// energy by callers, and the create tables hold one entry per spawn location.
	/// </summary>
	public class Spec {
		public TYPE type;
		public bool isStop;
		public bool isClosed;
		public bool isKeep;
		public bool isReturn;
		public int costL;
		public int costC;
		public int costR;
		public float velocity;
		public float fireVelocity;
		public float downVelocity;
		public float impactVelocity;
		public float size;
		public int damage;
		public int downPower;
		public float hitStanTime;
		public float hitStopTime;
		public int nbHit;
		public float hitContTime;
		public float homingRate;
		public float lifeTime;
		public float readyTime;
		public float enableWaitTime;
		public float aimTime;
		public float stanTime;
		public float disableTime;
		public float keepTime;
		public float noDamageTime;
		public int nbCreate;
		public int nbCreateLoc;
		public string[] transformTbl;
		public Vector3[] createPosTbl;
		public Vector3[] createAngTbl;
		public string bulletPrefab;
		public string flashPrefab;
		public string chargePrefab;
		public string effImpactArenaPrefab;
		public string effImpactLandPrefab;
		public string effImpactActorPrefab;
		public string seImpactArena;
		public string seImpactLand;
		public string seImpactActor;
		public List<string> seList;
		public string loopSe;
		public string chargeSe;
	};
	public Dictionary<TYPE, Spec> m_specs;
	public Dictionary<TYPE, Spec> specs { get { return m_specs; } }
	/// <summary>
	/// Searches every member below MAX in order and compares each name with the given text. An
	/// exact match is returned; anything else logs an error and yields NO. For example, "BT_LASER"
	/// returns TYPE.BT_LASER, while "bt_laser" or a misspelling yields NO.
	/// </summary>
	TYPE GetBulletType(string _type) {
		for(int i = 0; i < (int)TYPE.MAX; i++) {
			TYPE t = (TYPE)i;
			if(_type.CompareTo(t.ToString()) == 0) {
				return t;
			}
		}
		Log.Error("Can't find bullet type. :" + _type);
		return TYPE.NO;
	}
	public BulletSpec() {
		//Xmlデータ読み込み
		XmlLoader loader = new XmlLoader();
		loader.Load("Specs/BulletSpecs");
		
		// Runs once per XML row; a row whose name fails to resolve is still parsed, under NO.
		int nbType = loader.GetNbType();
		m_specs = new Dictionary<TYPE, Spec>();
		for(int i = 0; i < nbType; i++) {
			TYPE type = GetBulletType(loader.GetString(i, "name"));
			// Parses a row only for a type not seen yet, except NO, which is always rewritten. So
			// each unresolved row replaces the previous NO entry, while a repeated real type keeps
			// its first row and logs an error.
			if(!m_specs.ContainsKey(type) || type == 0) {
				//新規
				m_specs[type] = new Spec();
				m_specs[type].type = type;
				// bool.Parse and int.Parse throw on text they cannot read, which aborts the whole
				// constructor. The float fields use the invariant culture so a dot decimal
				// separator works under any locale; the int fields use the current culture.
				m_specs[type].isStop = bool.Parse(loader.GetString(i, "isStop"));
				m_specs[type].isClosed = bool.Parse(loader.GetString(i, "isClosed"));
				m_specs[type].isKeep = bool.Parse(loader.GetString(i, "isKeep"));
				m_specs[type].isReturn = bool.Parse(loader.GetString(i, "isReturn"));
				m_specs[type].costL = int.Parse(loader.GetString(i, "costL"));
				m_specs[type].costC = int.Parse(loader.GetString(i, "costC"));
				m_specs[type].costR = int.Parse(loader.GetString(i, "costR"));
				m_specs[type].velocity = float.Parse(loader.GetString(i, "velocity"), CultureInfo.InvariantCulture);
				m_specs[type].fireVelocity = float.Parse(loader.GetString(i, "fireVelocity"), CultureInfo.InvariantCulture);
				m_specs[type].downVelocity = float.Parse(loader.GetString(i, "downVelocity"), CultureInfo.InvariantCulture);
				m_specs[type].impactVelocity = float.Parse(loader.GetString(i, "impactVelocity"), CultureInfo.InvariantCulture);
				m_specs[type].size = float.Parse(loader.GetString(i, "size"), CultureInfo.InvariantCulture);
				m_specs[type].damage = int.Parse(loader.GetString(i, "damage"));
				m_specs[type].downPower  = int.Parse(loader.GetString(i, "downPower"));
				m_specs[type].hitStanTime = float.Parse(loader.GetString(i, "hitStanTime"), CultureInfo.InvariantCulture);
				m_specs[type].hitStopTime = float.Parse(loader.GetString(i, "hitStopTime"), CultureInfo.InvariantCulture);
				m_specs[type].nbHit = int.Parse(loader.GetString(i, "nbHit"));
				m_specs[type].hitContTime = float.Parse(loader.GetString(i, "hitContTime"), CultureInfo.InvariantCulture);
				m_specs[type].homingRate = float.Parse(loader.GetString(i, "homingRate"), CultureInfo.InvariantCulture);
				m_specs[type].lifeTime = float.Parse(loader.GetString(i, "lifeTime"), CultureInfo.InvariantCulture);
				m_specs[type].readyTime = float.Parse(loader.GetString(i, "readyTime"), CultureInfo.InvariantCulture);
				m_specs[type].enableWaitTime = float.Parse(loader.GetString(i, "enableWaitTime"), CultureInfo.InvariantCulture);
				m_specs[type].aimTime = float.Parse(loader.GetString(i, "aimTime"), CultureInfo.InvariantCulture);
				m_specs[type].stanTime = float.Parse(loader.GetString(i, "stanTime"), CultureInfo.InvariantCulture);
				m_specs[type].disableTime = float.Parse(loader.GetString(i, "disableTime"), CultureInfo.InvariantCulture);
				m_specs[type].keepTime = float.Parse(loader.GetString(i, "keepTime"), CultureInfo.InvariantCulture);
				m_specs[type].noDamageTime = float.Parse(loader.GetString(i, "noDamageTime"), CultureInfo.InvariantCulture);
				m_specs[type].nbCreate = int.Parse(loader.GetString(i, "nbCreate"));
				m_specs[type].nbCreateLoc = int.Parse(loader.GetString(i, "nbCreateLoc"));
				// nbCreateLoc sizes all three tables, and the loop below reads numbered columns
				// starting at 1. For example, with nbCreateLoc 2 it reads transform1,
				// createPos1X..Z and createAng1X..Y, then the same columns with 2.
				m_specs[type].transformTbl = new string[m_specs[type].nbCreateLoc];
				m_specs[type].createPosTbl = new Vector3[m_specs[type].nbCreateLoc];
				m_specs[type].createAngTbl = new Vector3[m_specs[type].nbCreateLoc];
				for(int j = 0; j < m_specs[type].nbCreateLoc; j++) {
					m_specs[type].transformTbl[j] = loader.GetString(i, "transform" + (j + 1).ToString());
					m_specs[type].createPosTbl[j].x = float.Parse(loader.GetString(i, "createPos" + (j + 1).ToString() + "X"), CultureInfo.InvariantCulture);
					m_specs[type].createPosTbl[j].y = float.Parse(loader.GetString(i, "createPos" + (j + 1).ToString() + "Y"), CultureInfo.InvariantCulture);
					m_specs[type].createPosTbl[j].z = float.Parse(loader.GetString(i, "createPos" + (j + 1).ToString() + "Z"), CultureInfo.InvariantCulture);
					m_specs[type].createAngTbl[j].x = float.Parse(loader.GetString(i, "createAng" + (j + 1).ToString() + "X"), CultureInfo.InvariantCulture);
					m_specs[type].createAngTbl[j].y = float.Parse(loader.GetString(i, "createAng" + (j + 1).ToString() + "Y"), CultureInfo.InvariantCulture);
					// Only the X and Y angles come from the data; Z is always set to 0.
					m_specs[type].createAngTbl[j].z = 0.0f;
				}
				m_specs[type].bulletPrefab = loader.GetString(i, "bulletPrefab");
				m_specs[type].flashPrefab = loader.GetString(i, "flashPrefab");
				m_specs[type].chargePrefab = loader.GetString(i, "chargePrefab");
				// The three impact effect fields are read from columns ending in "Type", not
				// "Prefab".
				m_specs[type].effImpactArenaPrefab = loader.GetString(i, "effImpactArenaType");
				m_specs[type].effImpactLandPrefab = loader.GetString(i, "effImpactLandType");
				m_specs[type].effImpactActorPrefab = loader.GetString(i, "effImpactActorType");
				m_specs[type].seImpactArena = loader.GetString(i, "seImpactArena");
				m_specs[type].seImpactLand = loader.GetString(i, "seImpactLand");
				m_specs[type].seImpactActor = loader.GetString(i, "seImpactActor");
				m_specs[type].seList = new List<string>();
				// Reads up to three sound names from seName1 to seName3. Null or empty cells are
				// skipped, so seList holds zero to three entries in column order.
				for(int j = 0; j < 3; j++) {
					string seName = loader.GetString(i, "seName" + (j + 1).ToString());
					if(!string.IsNullOrEmpty(seName)) {
						m_specs[type].seList.Add(seName);
					}
				}
				m_specs[type].loopSe = loader.GetString(i, "seLoopName");
				m_specs[type].chargeSe = loader.GetString(i, "chargeSe");
			}else{
				Log.Error(type.ToString() + ": Bullet type is already loaded.");
			}
		}
		Log.Info("Bullet specs loaded.");
	}
}
