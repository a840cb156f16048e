//=============================================================================
//
//	インプットを管理する処理 
//
//=============================================================================

using UnityEngine;

// //-------------------------------------
//	コモンインプット
//-------------------------------------
public class CmnInput : CmnBase{
	// ========================================
	//	ボタン
	// ========================================
	public enum BUTTON {
		/// <summary>
		/// NO and MAX have no input mapping. Both query methods fall through to default and return
		/// false for them.
		/// </summary>
		NO,

		DECIDE,
		CANCEL,

		VERTICAL,
		SP,
		ATK_L,
		ATK_R,
		ATK_C,

		PAUSE,

		ANY,

		MAX
	};

	// ========================================
	//	数値
	// ========================================
    public static readonly KeyCode[] jbTbl = new KeyCode[]{
    	KeyCode.JoystickButton0, KeyCode.JoystickButton1, KeyCode.JoystickButton2, KeyCode.JoystickButton3, 
    	KeyCode.JoystickButton4, KeyCode.JoystickButton5, KeyCode.JoystickButton6, KeyCode.JoystickButton7, 
    	KeyCode.JoystickButton8, KeyCode.JoystickButton9, KeyCode.JoystickButton10, KeyCode.JoystickButton11, 
    	KeyCode.JoystickButton12, KeyCode.JoystickButton13, KeyCode.JoystickButton14, KeyCode.JoystickButton15, 
    	KeyCode.JoystickButton16, KeyCode.JoystickButton17, KeyCode.JoystickButton18, KeyCode.JoystickButton19,
    };

	// ========================================
	//	メンバ関数
	// ========================================

	// ボタン押下
	public static bool GetButtonDown( BUTTON _btn ){
		// The config supplies joystick button indices for the gameplay buttons. DECIDE and CANCEL
		// ignore it.
		CmnConfig config = CmnConfig.GetInstance();

		switch( _btn ){
			case BUTTON.DECIDE:
				// DECIDE and CANCEL use fixed joystick buttons 0 and 1. The other cases index
				// jbTbl with controllerSetting values, so each of those must be 0 to 19 or the
				// array lookup throws IndexOutOfRangeException.
				return (Input.GetKeyDown( jbTbl[ 0 ])|| Input.GetKeyDown( KeyCode.KeypadEnter )|| Input.GetKeyDown( KeyCode.Return ));
			case BUTTON.CANCEL:
				// Keyboard keys are shared: A counts as both CANCEL and SP, and Escape as both
				// CANCEL and PAUSE, so one key press can report more than one button in the same
				// frame.
				return (Input.GetKeyDown( jbTbl[ 1 ])|| Input.GetKeyDown( KeyCode.A )|| Input.GetKeyDown( KeyCode.Escape ));

			case BUTTON.VERTICAL:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.vertical ])|| Input.GetKeyDown( KeyCode.Z ));
			case BUTTON.SP:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.sp ])|| Input.GetKeyDown( KeyCode.A ));
			case BUTTON.ATK_L:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.atkLeft ])|| Input.GetKeyDown( KeyCode.S ));
			case BUTTON.ATK_R:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.atkRight ])|| Input.GetKeyDown( KeyCode.X ));
			case BUTTON.ATK_C:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.atkCenter ])|| Input.GetKeyDown( KeyCode.D ));

			case BUTTON.PAUSE:
				return (Input.GetKeyDown( jbTbl[ config.controllerSetting.pause ])|| Input.GetKeyDown( KeyCode.Escape ));

			case BUTTON.ANY:
				// True only on the frame a key or mouse button goes down.
				return (Input.anyKeyDown);

			default:
				break;
		}

		// Reached for NO, MAX and any value not listed above.
		return false;
	}

	// ボタン押し中
	public static bool GetButton( BUTTON _btn ){
		// Same mapping as GetButtonDown, but uses Input.GetKey, so it reports true on every frame
		// the key is held, not only the first.
		CmnConfig config = CmnConfig.GetInstance();

		switch( _btn ){
			case BUTTON.DECIDE:
				return (Input.GetKey( jbTbl[ 0 ])|| Input.GetKey( KeyCode.KeypadEnter )|| Input.GetKey( KeyCode.Return ));
			case BUTTON.CANCEL:
				return (Input.GetKey( jbTbl[ 1 ])|| Input.GetKey( KeyCode.A )|| Input.GetKey( KeyCode.Escape ));

			case BUTTON.VERTICAL:
				return (Input.GetKey( jbTbl[ config.controllerSetting.vertical ])|| Input.GetKey( KeyCode.Z ));
			case BUTTON.SP:
				return (Input.GetKey( jbTbl[ config.controllerSetting.sp ])|| Input.GetKey( KeyCode.A ));
			case BUTTON.ATK_L:
				return (Input.GetKey( jbTbl[ config.controllerSetting.atkLeft ])|| Input.GetKey( KeyCode.S ));
			case BUTTON.ATK_R:
				return (Input.GetKey( jbTbl[ config.controllerSetting.atkRight ])|| Input.GetKey( KeyCode.X ));
			case BUTTON.ATK_C:
				return (Input.GetKey( jbTbl[ config.controllerSetting.atkCenter ])|| Input.GetKey( KeyCode.D ));

			case BUTTON.PAUSE:
				return (Input.GetKey( jbTbl[ config.controllerSetting.pause ])|| Input.GetKey( KeyCode.Escape ));

			case BUTTON.ANY:
				// True on every frame at least one key or mouse button is held.
				return (Input.anyKey);

			default:
				break;
		}

		return false;
	}
}
