using Photon;
using UnityEngine;

/// <summary>
/// Runtime gauges for one actor. All of them start at their caps when type is assigned.
/// </summary>
public class ActorState : CmnBase
{
	public ActorController m_controller;

	private ActorSpec.Spec m_spec;

	public ActorSpec.TYPE m_type;

	private float m_shieldEnergy;

	private float m_attackEnergyLeft;

	private float m_attackEnergyCenter;

	private float m_attackEnergyRight;

	private float m_downResist;

	private bool m_isDown;

	/*************************************************************************/
	/*!
	 *  @brief	アクタタイプを取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	ActorSpec.TYPE	アクタタイプ
	 */
	/*************************************************************************/
	public ActorSpec.TYPE type
	{
		get
		{
			return m_type;
		}

		set
		{
			m_type = value;

			// Assigning type runs SetStart, which refills the shield and every gauge, so
			// reassigning it during play acts as a full reset.
			SetStart();
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	シールドエネルギーを取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	シールドエネルギー
	 */
	/*************************************************************************/
	public float shieldEnergy
	{
		get
		{
			return m_shieldEnergy;
		}

		set
		{
			m_shieldEnergy = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	シールドエネルギー比率を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	シールドエネルギー比率
	 */
	/*************************************************************************/
	public float shieldRate
	{
		get
		{
			// Example: a lifeMax of 500 and a shield of 250 give 0.5; the setter is the inverse. A
			// lifeMax of 0 gives infinity or NaN instead of an exception, and reading this before
			// type is set throws on the null m_spec.
			return m_shieldEnergy / m_spec.lifeMax;
		}

		set
		{
			m_shieldEnergy = m_spec.lifeMax * value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	アタックエネルギー（左）を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	アタックエネルギー（左）
	 */
	/*************************************************************************/
	public float attackEnergyLeft
	{
		get
		{
			return m_attackEnergyLeft;
		}
		set
		{
			m_attackEnergyLeft = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	アタックエネルギー（中央）を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	アタックエネルギー（中央）
	 */
	/*************************************************************************/
	public float attackEnergyCenter
	{
		get
		{
			return m_attackEnergyCenter;
		}
		set
		{
			m_attackEnergyCenter = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	アタックエネルギー（右）を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	アタックエネルギー（右）
	 */
	/*************************************************************************/
	public float attackEnergyRight
	{
		get
		{
			return m_attackEnergyRight;
		}
		set
		{
			m_attackEnergyRight = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	ダウン抵抗を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	float	ダウン抵抗
	 */
	/*************************************************************************/
	public float downResist
	{
		get
		{
			return m_downResist;
		}

		set
		{
			m_downResist = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	ダウン中かどうかを取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	bool	ダウン中ならtrue
	 */
	/*************************************************************************/
	public bool isDown
	{
		get
		{
			return m_isDown;
		}
		set
		{
			m_isDown = value;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	キャラ名を取得する
	 *
	 *  @param	なし
	 *
	 *  @retval	string	キャラ名
	 */
	/*************************************************************************/
	public string charaName
	{
		get
		{
			return m_spec.charaName;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	更新処理
	 *
	 *  @param	なし
	 *
	 *  @retval	なし
	 */
	/*************************************************************************/
	private void Update()
	{
		// m_spec stays null until type is set, so nothing recharges before then. The shield is
		// never recharged here.
		if (m_spec == null)
		{
			return;
		}

		// 攻撃エネルギーをチャージする
		ChargeEnergy(ref m_attackEnergyLeft,
			m_spec.recoverL,
			ActorSpec.ATTACK_ENERGY_MAX);
		ChargeEnergy(ref m_attackEnergyCenter,
			m_spec.recoverC,
			ActorSpec.ATTACK_ENERGY_MAX);
		ChargeEnergy(ref m_attackEnergyRight,
			m_spec.recoverR,
			ActorSpec.ATTACK_ENERGY_MAX);

		// ダウン耐性を回復する
		ChargeEnergy(ref m_downResist,
			m_spec.recoverDownResist,
			ActorSpec.DOWN_RESIST_MAX);
	}

	/*************************************************************************/
	/*!
	 *  @brief	ダメージ計算
	 *
	 *  @param	int	ダメージ
	 *  @param	int	ダウン力
	 *
	 *  @retval	なし
	 */
	/*************************************************************************/
	public void SetDamage(int _damage, int _downPower)
	{
		// ネットならシールドは処理しない
		if (m_controller.inputType != ActorInput.TYPE.NETWORK)
		{
			// シールドからダメージを引く
			m_shieldEnergy -= _damage;
			// The shield is floored at 0. A negative damage heals, and the check below caps that
			// at lifeMax.
			if (m_shieldEnergy <= 0.0f)
			{
				m_shieldEnergy = 0.0f;
			}

			if (m_shieldEnergy > m_spec.lifeMax)
			{
				m_shieldEnergy = m_spec.lifeMax;
			}
		}
		// Down resistance is applied for every input type, NETWORK included. It is only floored
		// here, so a negative _downPower can push it past DOWN_RESIST_MAX until the next
		// ChargeEnergy clamps it.
		m_downResist -= _downPower;
		if (m_downResist <= 0.0f)
		{
			m_downResist = 0.0f;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	攻撃エネルギーを使う（判定のみ）
	 *
	 *  @param	float	攻撃エネルギー（左）
	 *  @param	float	攻撃エネルギー（中央）
	 *  @param	float	攻撃エネルギー（右）
	 *
	 *  @retval	bool	使えるならtrue
	 */
	/*************************************************************************/
	public bool IsUseAttackEnergy(float _energyLeft, float _energyCenter, float _energyRight)
	{
		// Same test as UseAttackEnergy without deducting anything. Passing 0 for a side leaves
		// that side out of the check.
		if (m_attackEnergyLeft >= _energyLeft &&
			m_attackEnergyCenter >= _energyCenter &&
			m_attackEnergyRight >= _energyRight)
		{
			return true;
		}

		return false;
	}

	/*************************************************************************/
	/*!
	 *  @brief	攻撃エネルギーを使う
	 *
	 *  @param	float	攻撃エネルギー（左）
	 *  @param	float	攻撃エネルギー（中央）
	 *  @param	float	攻撃エネルギー（右）
	 *
	 *  @retval	bool	使ったならtrue
	 */
	/*************************************************************************/
	public bool UseAttackEnergy(float _energyLeft, float _energyCenter, float _energyRight)
	{
		// All-or-nothing: if any side is short, no gauge is reduced.
		if (m_attackEnergyLeft >= _energyLeft &&
			m_attackEnergyCenter >= _energyCenter &&
			m_attackEnergyRight >= _energyRight)
		{
			m_attackEnergyLeft -= _energyLeft;
			m_attackEnergyCenter -= _energyCenter;
			m_attackEnergyRight -= _energyRight;
			return true;
		}

		return false;
	}

	/*************************************************************************/
	/*!
	 *  @brief	エネルギーをチャージする
	 *
	 *  @param	float* _energy	エネルギー
	 *  @param	float _charge	チャージ量
	 *  @param	float _max	最大
	 *
	 *  @retval	なし
	 */
	/*************************************************************************/
	private void ChargeEnergy(ref float _energy, float _charge, float _max)
	{
		// Scaled by GetDeltaTime(), e.g. a rate of 200 with a delta of 0.016 adds 3.2. Only the
		// upper bound is enforced, so a negative _charge can drive the value below 0.
		_energy = _energy + _charge * GetDeltaTime();
		if (_energy > _max)
		{
			_energy = _max;
		}
	}

	/*************************************************************************/
	/*!
	 *  @brief	仕様をセットする
	 *
	 *  @param	なし
	 *
	 *  @retval	なし
	 */
	/*************************************************************************/
	public void SetStart()
	{
		// m_type must be set before this runs. The assert rejects NO.
		Assert(m_type != ActorSpec.TYPE.NO, "Actor type is not setting.");
		// データを取得する
		m_spec = Singleton<CmnSpec>.GetInstance().GetActorSpec(m_type);
		// Everything starts full: the shield at lifeMax and each gauge at its cap.
		m_shieldEnergy = m_spec.lifeMax;
		m_attackEnergyLeft = ActorSpec.ATTACK_ENERGY_MAX;
		m_attackEnergyCenter = ActorSpec.ATTACK_ENERGY_MAX;
		m_attackEnergyRight = ActorSpec.ATTACK_ENERGY_MAX;
		m_downResist = ActorSpec.DOWN_RESIST_MAX;
	}
}
