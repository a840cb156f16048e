/*
 * Keyboard test harness for SoundManager: A plays a menu SE, B a one-shot voice clip, C the menu
 * BGM, P and O pause and resume BGM, and L and K preload and remove the SYS sounds.
 */
using UnityEngine;

public class SoundDebug : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Preload();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each key is checked separately, so several pressed in one frame all fire in this order.
		if (Input.GetKeyDown (KeyCode.A)) {
			SoundManager.GetInstance ().PlaySe ("se_menu_enter_01");
		}
		if (Input.GetKeyDown (KeyCode.B)) {
			SoundManager.GetInstance ().PlayOneShot ("VOICE", "VOICE", "Sound/VoiceCecilia/CeciliaAttack001");
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			SoundManager.GetInstance ().PlayBgm (SoundTbl.BGM.MENU);
		}
		if (Input.GetKeyDown (KeyCode.P)) {
			SoundManager.GetInstance ().PauseBgm (true);
		}
		if (Input.GetKeyDown (KeyCode.O)) {
			SoundManager.GetInstance ().PauseBgm (false);
		}

		if (Input.GetKeyDown (KeyCode.L)) {
			SoundManager.GetInstance ().PreLoad (SoundTbl.TYPE.SYS);
		}
		if (Input.GetKeyDown (KeyCode.K)) {
			SoundManager.GetInstance ().Remove (SoundTbl.TYPE.SYS);
		}
	}

	private void Preload()
	{
	}
}
