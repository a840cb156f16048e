//=============================================================================
//
//	ログ出力
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Thin wrappers over Unity's Debug log, so every message of the game passes through one place.
/// Error shows as an error in the console.
/// </summary>
public static class Log {
	public static void Info( string _message ){
		Debug.Log( _message );
	}
	public static void Warning( string _message ){
		Debug.LogWarning( _message );
	}
	public static void Error( string _message ){
		Debug.LogError( _message );
	}
}
