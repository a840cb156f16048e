/*
 * Holds one actor's control state for a frame: a movement vector plus seven action flags. The
 * keyState property packs the flags into a uint bit mask and unpacks a mask back into them, so
 * they travel as one number; move is not part of that mask.
 */
using UnityEngine;

public class ActorInput
{
	public Vector3 move;
	public bool isJump;
	public bool isStance;
	public bool isAttackLeft;
	public bool isAttackCenter;
	public bool isAttackRight;
	public bool isHigh;
	public bool isDown;

	public ActorInput()
	{
		move = new Vector3(0.0f, 0.0f, 0.0f);
		isJump = false;
		isStance = false;
		isAttackLeft = false;
		isAttackCenter = false;
		isAttackRight = false;
		isHigh = false;
		isDown = false;
	}

	public enum TYPE
	{
		NO = 0,

		USER,

		AI,

		NETWORK,

        REPLAY,

        DEBUG,

		MAX
	}

	/// <summary>
	/// Each flag owns one bit. Bits 0x01, 0x40 and 0x80 carry no flag, so the getter never sets
	/// them and the setter ignores them.
	/// </summary>
	public enum KEY_STATE : uint
	{
		IDLE = 0x00,

		JUMP = 0x02,

		STANCE = 0x04,

		ATK_LEFT = 0x08,

		ATK_CENTER = 0x10,

		ATK_RIGHT = 0x20,

		IS_HIGH = 0x100,

		IS_DOWN = 0x200
	}

	public uint keyState
	{
		get
		{
			// Built from zero on every read, so bits are only ever added here; e.g. isJump and
			// isHigh alone give 0x02 | 0x100 = 0x102.
			uint state = 0;

			if (isJump)
			{
				state = state | (uint)KEY_STATE.JUMP;
			}

			if (isStance)
			{
				state = state | (uint)KEY_STATE.STANCE;
			}

			if (isAttackLeft)
			{
				state = state | (uint)KEY_STATE.ATK_LEFT;
			}
			if (isAttackCenter)
			{
				state = state | (uint)KEY_STATE.ATK_CENTER;
			}
			if (isAttackRight)
			{
				state = state | (uint)KEY_STATE.ATK_RIGHT;
			}
			if (isHigh)
			{
				state = state | (uint)KEY_STATE.IS_HIGH;
			}
			if (isDown)
			{
				state = state | (uint)KEY_STATE.IS_DOWN;
			}

			return state;
		}

		set
		{
			// Every flag is assigned in one branch or the other, so a set fully replaces the
			// previous flags; setting 0 clears all seven.
			if ((value & (uint)KEY_STATE.JUMP) > 0)
			{
				isJump = true;
			}
			else
			{
				isJump = false;
			}

			if ((value & (uint)KEY_STATE.STANCE) > 0)
			{
				isStance = true;
			}
			else
			{
				isStance = false;
			}

			if ((value & (uint)KEY_STATE.ATK_LEFT) > 0)
			{
				isAttackLeft = true;
			}
			else
			{
				isAttackLeft = false;
			}
			if ((value & (uint)KEY_STATE.ATK_CENTER) > 0)
			{
				isAttackCenter = true;
			}
			else
			{
				isAttackCenter = false;
			}
			if ((value & (uint)KEY_STATE.ATK_RIGHT) > 0)
			{
				isAttackRight = true;
			}
			else
			{
				isAttackRight = false;
			}
			if ((value & (uint)KEY_STATE.IS_HIGH) > 0)
			{
				isHigh = true;
			}
			else
			{
				isHigh = false;
			}
			if ((value & (uint)KEY_STATE.IS_DOWN) > 0)
			{
				isDown = true;
			}
			else
			{
				isDown = false;
			}
		}
	}
}
