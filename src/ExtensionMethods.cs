//=============================================================================
//
//	拡張メソッド : 見つからない時にエラーを出す Find / GetComponent
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Find and GetComponent variants that log an error naming the object when nothing is found. They
/// still return null, so callers must check the result.
/// </summary>
public static class ExtensionMethods {
	public static Transform SafeFind( this Transform _self, string _name ){
		// Transform.Find searches direct children, or a path such as "a/b".
		Transform tr = _self.Find( _name );
		if( tr == null ){
			Log.Error( "SafeFind: " + _self.name + " has no child " + _name );
		}
		return tr;
	}

	public static T GetSafeComponent<T>( this GameObject _self ) where T : Component {
		T component = _self.GetComponent<T>();
		if( component == null ){
			Log.Error( "GetSafeComponent: " + _self.name + " has no " + typeof( T ).Name );
		}
		return component;
	}
	/// <summary>
	/// The Transform form goes through the GameObject form, so both give the same message.
	/// </summary>
	public static T GetSafeComponent<T>( this Transform _self ) where T : Component {
		return _self.gameObject.GetSafeComponent<T>();
	}
}
