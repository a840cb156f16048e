/*
 * Static tournament rival orders. Each array lists eight distinct opponent types, leaving out
 * exactly one of the nine types used here. Every array but the GOLEM one ends with GOLEM, and that
 * last array ends with BYAKUSHIKI instead. rivalTbls wraps each array in a Tournament object.
 */
using UnityEngine;

public class BattleTournamentTbl
{
	public class Tournament
	{
		/// <summary>
		/// Holds the array passed in, not a copy, so changes to the static arrays above also show
		/// through here.
		/// </summary>
		public ActorSpec.TYPE[] rivalTbl;

		public Tournament( ActorSpec.TYPE[] _tbl )
		{
			rivalTbl = _tbl;
		}
	}

	static public readonly ActorSpec.TYPE[] rivalIchikaTbl = { ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalHoukiTbl = { ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalCeciliaTbl = { ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalLingyinTbl = { ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalCharlotteTbl = { ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalLauraTbl = { ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalTatenashiTbl = { ActorSpec.TYPE.REGEN, ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalKanzashiTbl = { ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.BYAKUSHIKI, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.GOLEM };
	static public readonly ActorSpec.TYPE[] rivalGolemTbl = { ActorSpec.TYPE.SHENLONG, ActorSpec.TYPE.UCHIGANE, ActorSpec.TYPE.REGEN, ActorSpec.TYPE.REVIVE, ActorSpec.TYPE.BLUE_TEARS, ActorSpec.TYPE.AKATSUBAKI, ActorSpec.TYPE.M_LADY, ActorSpec.TYPE.BYAKUSHIKI };

	/// <summary>
	/// Slot 0 is null, so a lookup at index 0 gives no Tournament and must not be dereferenced.
	/// Slots 1 to 9 follow the order of the arrays declared above, and any caller's index must line
	/// up with that order.
	/// </summary>
	static public readonly Tournament[] rivalTbls =
	{
		null,
		new Tournament( rivalIchikaTbl ),
		new Tournament( rivalHoukiTbl ),
		new Tournament( rivalCeciliaTbl ),
		new Tournament( rivalLingyinTbl ),
		new Tournament( rivalCharlotteTbl ),
		new Tournament( rivalLauraTbl ),
		new Tournament( rivalTatenashiTbl ),
		new Tournament( rivalKanzashiTbl ),
		new Tournament( rivalGolemTbl )
	};
}
