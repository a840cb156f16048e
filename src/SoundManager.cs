//=============================================================================
//
//	サウンドマネージャ : BGM、SE、ボイス、キー付きループ、音量の種類ごとの管理 (常駐)
//
//=============================================================================

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resident player for all sounds. Each play adds an AudioSource component to this object and
/// records it as a Source in m_sources. Finished sources are removed only when the next sound
/// starts.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager> {
	// ========================================
	//	列挙と構造体
	// ========================================
	// キー付き再生の方法
	public enum PlayMode {
		Normal,		// 重ねて再生
		/// <summary>
		/// Only PlaySource reads the mode, and every call in this class passes Normal except the
		/// full Play overload.
		/// </summary>
		Change,		// 同じキーが再生中なら重ねない
	};

	// 再生中の音
	private class Source {
		public AudioSource	audio;
		public string		key;
		public string		volumeKey;
		/// <summary>
		/// Kept so that audio.volume = volume × the kind's volume can be worked out again when the
		/// kind's volume changes.
		/// </summary>
		public float		volume;		// 個別の音量 (種類の音量を掛ける前)
	}

	// ========================================
	//	定数
	// ========================================
	private const string BGM_PATH	= "Sound/Bgm/";
	private const string SE_PATH	= "Sound/Se/";
	private const string KEY_BGM	= "BGM";
	private const string KEY_SE		= "SE";
	private const string KEY_VOICE	= "VOICE";

	// ========================================
	//	メンバ変数
	// ========================================
	private Dictionary<SoundTbl.TYPE, List<AudioClip>>	m_groups	= new Dictionary<SoundTbl.TYPE, List<AudioClip>>();
	/// <summary>
	/// A volume key that has never been set counts as 1.
	/// </summary>
	private Dictionary<string, float>					m_volumes	= new Dictionary<string, float>();
	private List<Source>								m_sources	= new List<Source>();
	private Source										m_bgm;
	/// <summary>
	/// MAX means that no BGM is set.
	/// </summary>
	private SoundTbl.BGM								m_bgmType	= SoundTbl.BGM.MAX;
	/// <summary>
	/// Holds the last voice started for each user ID.
	/// </summary>
	private Dictionary<int, Source>						m_voices	= new Dictionary<int, Source>();	// ユーザーIDごと

	// ========================================
	//	プロパティ
	// ========================================
	public bool isReady {
		get { return true; }
	}
	public bool isPlayingBgm {
		// This is false while the BGM is paused, so calling PlayBgm with the same track after
		// PauseBgm(true) restarts it.
		get { return m_bgm != null && m_bgm.audio.isPlaying; }
	}

	// ========================================
	//	メンバ関数
	// ========================================
	// グループの読み込み
	public void PreLoad( SoundTbl.TYPE _type ){
		// Each group loads once; call Remove first to load it again.
		if( m_groups.ContainsKey( _type ) ) return;
		List<AudioClip> clips = new List<AudioClip>();
		foreach( string path in GetGroupPaths( _type ) ){
			// A missing path adds null, which is still counted in the log.
			clips.Add( Resources.Load<AudioClip>( path ) );
		}
		m_groups[ _type ] = clips;
		Log.Info( "Sound PreLoad " + _type + " : " + clips.Count );
	}
	// グループの破棄
	public void Remove( SoundTbl.TYPE _type ){
		// Only the list is dropped; sounds already playing keep their clips.
		if( m_groups.Remove( _type ) ){
			Log.Info( "Sound Remove " + _type );
		}
	}
	// グループのパス : SYS は共通SE、MENU はメニューのBGMとタイトルコール、BATTLE はステージのBGMとキャラのボイス
	private List<string> GetGroupPaths( SoundTbl.TYPE _type ){
		List<string> paths = new List<string>();
		switch( _type ){
		case SoundTbl.TYPE.SYS:
			paths.Add( SE_PATH + "se_menu_enter_01" );
			paths.Add( SE_PATH + "se_menu_cansel_02" );
			paths.Add( SE_PATH + "se_menu_select_02" );
			break;
		case SoundTbl.TYPE.MENU:
			// Adding the enum appends its name, so this loads "Sound/Bgm/MENU".
			paths.Add( BGM_PATH + SoundTbl.BGM.MENU );
			paths.Add( BGM_PATH + SoundTbl.BGM.MAIN_THEME );
			// The voice names in SoundTbl are full paths, so they are added without any prefix.
			paths.AddRange( SoundTbl.OPT_TBL );
			break;
		case SoundTbl.TYPE.BATTLE:
			foreach( SoundTbl.Chara chara in SoundTbl.CHARA_TBL ){
				// Slot 0 of CHARA_TBL is null.
				if( chara == null ) continue;
				paths.Add( BGM_PATH + chara.bgm );
				foreach( string[] voices in chara.voices ){
					if( voices != null ) paths.AddRange( voices );
				}
			}
			break;
		}
		return paths;
	}

	// 音量
	public float GetVolume( string _volumeKey ){
		float volume;
		return m_volumes.TryGetValue( _volumeKey, out volume ) ? volume : 1f;
	}
	public void SetVolume( string _volumeKey, float _volume ){
		// The value is stored clamped, so 1.5 becomes 1 and -0.2 becomes 0.
		m_volumes[ _volumeKey ] = Mathf.Clamp01( _volume );
	}
	// 再生中の音に音量を反映する
	public void ResetSoundSourceVolumeAll(){
		// This reaches only sources still in the list. A source stopped but not yet removed is set
		// too, which does no harm.
		foreach( Source src in m_sources ){
			src.audio.volume = src.volume * GetVolume( src.volumeKey );
		}
	}

	// BGM
	public void PlayBgm( SoundTbl.BGM _bgm ){
		// The same track still playing is left alone; any other case restarts from the beginning.
		if( isPlayingBgm && m_bgmType == _bgm ) return;
		StopBgm();
		m_bgm = PlaySource( KEY_BGM, SoundTbl.VOL_BGM, BGM_PATH + _bgm, 1f, 1f, true, PlayMode.Normal, 0f );
		m_bgmType = _bgm;
	}
	public void StopBgm(){
		// Stops every source with the key "BGM". The stopped sources are removed when the next
		// sound starts.
		Stop( KEY_BGM );
		m_bgm = null;
		m_bgmType = SoundTbl.BGM.MAX;
	}
	public void PauseBgm( bool _isPause ){
		if( m_bgm == null ) return;
		// A paused source survives the cleanup in PlaySource because of its isPaused test.
		if( _isPause ) m_bgm.audio.Pause();
		else m_bgm.audio.UnPause();
	}

	// SE
	public void PlaySe( string _name, float _delay = 0f ){
		// Every PlaySe shares the key "SE", so Stop("SE") stops all of them at once.
		PlaySource( KEY_SE, SoundTbl.VOL_SE, SE_PATH + _name, 1f, 1f, false, PlayMode.Normal, _delay );
	}
	// SE : 同じSEが鳴っていたら止めてから鳴らす
	public void PlaySeEx( string _name, float _delay = 0f ){
		// The key is the path, so this stops only earlier PlaySeEx plays of the same SE, not plays
		// started by PlaySe.
		Stop( SE_PATH + _name );
		PlaySource( SE_PATH + _name, SoundTbl.VOL_SE, SE_PATH + _name, 1f, 1f, false, PlayMode.Normal, _delay );
	}

	// ボイス : キャラのテーブルからランダムに選ぶ、プレイヤーごとに1つ
	public void PlayVoice( ActorSpec.TYPE _type, SoundTbl.VOICE_TYPE _voice, int _userId = 0 ){
		SoundTbl.Chara chara = SoundTbl.CHARA_TBL[ ( int )_type ];
		// VOICE_TYPE values from SE_DASH upward are sound effects, which PlayActorSe handles
		// instead.
		if( chara == null || _voice >= SoundTbl.VOICE_TYPE.SE_DASH ) return;
		string[] voices = chara.voices[ ( int )_voice ];
		if( voices == null || voices.Length == 0 ) return;
		Source playing;
		// Stopping the previous voice of the same user keeps each player to one voice at a time.
		if( m_voices.TryGetValue( _userId, out playing ) && playing.audio != null ) playing.audio.Stop();
		// Random.Range with ints excludes the upper bound, so any entry in the array can be
		// chosen.
		m_voices[ _userId ] = PlaySource( KEY_VOICE + _userId, SoundTbl.VOL_VOICE, voices[ Random.Range( 0, voices.Length ) ], 1f, 1f, false, PlayMode.Normal, 0f );
	}
	// キャラごとのSE
	public void PlayActorSe( ActorSpec.TYPE _type, SoundTbl.VOICE_TYPE _voice ){
		SoundTbl.Chara chara = SoundTbl.CHARA_TBL[ ( int )_type ];
		if( chara == null || _voice < SoundTbl.VOICE_TYPE.SE_DASH || _voice >= SoundTbl.VOICE_TYPE.MAX ) return;
		// For SE_GUARD, 19 − 16 = 3 gives ses[3], the guard SE. The entry is then played under
		// SE_PATH like any other SE.
		PlaySe( chara.ses[ _voice - SoundTbl.VOICE_TYPE.SE_DASH ] );
	}

	// キー付き再生
	public AudioSource Play( string _key, string _volumeKey, string _path ){
		return PlaySource( _key, _volumeKey, _path, 1f, 1f, false, PlayMode.Normal, 0f ).audio;
	}
	public AudioSource Play( string _key, string _volumeKey, string _path, float _volume, float _pitch, bool _isLoop, PlayMode _mode, float _delay ){
		return PlaySource( _key, _volumeKey, _path, _volume, _pitch, _isLoop, _mode, _delay ).audio;
	}
	public void PlayOneShot( string _key, string _volumeKey, string _path ){
		// Plays as an ordinary keyed source; it does not use Unity's PlayOneShot.
		Play( _key, _volumeKey, _path );
	}
	private Source PlaySource( string _key, string _volumeKey, string _path, float _volume, float _pitch, bool _isLoop, PlayMode _mode, float _delay ){
		// 鳴り終わった音を片付ける
		foreach( Source old in m_sources.FindAll( s => !s.audio.isPlaying && !s.audio.isPaused ) ){
			Destroy( old.audio );
			m_sources.Remove( old );
		}
		if( _mode == PlayMode.Change ){
			// An existing source is returned as it is, and the new volume, pitch, loop and delay
			// are ignored.
			Source playing = m_sources.Find( s => s.key == _key && s.audio.isPlaying );
			if( playing != null ) return playing;
		}
		AudioSource audio = gameObject.AddComponent<AudioSource>();
		audio.clip = Resources.Load<AudioClip>( _path );
		audio.pitch = _pitch;
		audio.loop = _isLoop;
		// For example, a volume of 1 with the BGM volume at 0.8 plays at 0.8.
		audio.volume = _volume * GetVolume( _volumeKey );
		audio.PlayDelayed( _delay );
		Source src = new Source { audio = audio, key = _key, volumeKey = _volumeKey, volume = _volume };
		m_sources.Add( src );
		return src;
	}
	// キーで停止
	public void Stop( string _key ){
		foreach( Source src in m_sources ){
			// The null test skips sources whose component has already been destroyed.
			if( src.key == _key && src.audio != null ) src.audio.Stop();
		}
	}
}
