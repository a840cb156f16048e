//=============================================================================
//
//	ユーティリティ
//
//=============================================================================

using UnityEngine;
using System.Collections.Generic;

public static class Utility {
	// 180を超えていたら、マイナスに補正
	public static void RepairEuler( ref Vector3 _euler ){
		_euler.x = RepairAngle( _euler.x );
		_euler.y = RepairAngle( _euler.y );
		_euler.z = RepairAngle( _euler.z );
	}
	private static float RepairAngle( float _angle ){
		// Mathf.Repeat first brings the angle into [0, 360). So -30 becomes 330 and then -30, 270
		// becomes -90, and 180 stays 180. The result always lies in (-180, 180].
		_angle = Mathf.Repeat( _angle, 360f );
		return ( _angle > 180f ) ? _angle - 360f : _angle;
	}

	// 子供を全て取得 (自分は含まない)
	public static List<Transform> GetAllChildren( Transform _root ){
		List<Transform> list = new List<Transform>();
		for( int i = 0; i < _root.childCount; i++ ){
			Transform child = _root.GetChild( i );
			list.Add( child );
			// Each child's whole subtree follows it before the next sibling, which gives
			// depth-first order.
			list.AddRange( GetAllChildren( child ) );
		}
		return list;
	}
}
