// The host's scene building helpers: objects, widgets and clips, as a Unity scene or prefab would hold them.
using UnityEngine;

public static class Build
{
	/// <summary>a new object under the parent, active or not</summary>
	public static GameObject Go( string name, Transform parent = null, bool active = true ) {
		GameObject go = new GameObject( name );
		if ( parent != null ) go.transform.SetParent( parent, false );
		if ( !active ) go.SetActive( false );
		return go;
	}

	public static T Add<T>( string name, Transform parent = null, bool active = true ) where T : Component {
		return Go( name, parent, active ).AddComponent<T>();
	}

	public static UISprite Sprite( string name, Transform parent, string spriteName, bool active = true ) {
		UISprite sprite = Add<UISprite>( name, parent, active );
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UILabel Label( string name, Transform parent, string text = "", bool active = true ) {
		UILabel label = Add<UILabel>( name, parent, active );
		label.text = text;
		return label;
	}

	/// <summary>an Animation with clips of the given lengths; the first is the default clip when autoPlay</summary>
	public static Animation Clips( GameObject go, bool autoPlay, params object[] nameAndLength ) {
		Animation anim = go.AddComponent<Animation>();
		for ( int i = 0; i < nameAndLength.Length; i += 2 ) anim.AddClip( ( string )nameAndLength[ i ], System.Convert.ToSingle( nameAndLength[ i + 1 ] ) );
		anim.playAutomatically = autoPlay;
		return anim;
	}

	/// <summary>sets a serialized private field, as Unity's serializer does</summary>
	public static void Set( object target, string field, object value ) {
		target.GetType().GetField( field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public )
			.SetValue( target, value );
	}
}
