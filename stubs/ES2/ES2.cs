// Replacement of Easy Save 2: saves and loads for real, each file a JSON table of tags in a folder of its own
// (GAME_SAVE_DIR/ES2, or the application's data folder). Identifiers are "file?tag=name".
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

public class ES2Settings
{
	public enum SaveLocation { File, PlayerPrefs, Memory }
	public SaveLocation saveLocation;
	public bool encrypt;
	public string identifier;
	public ES2Settings( string identifier ) { this.identifier = identifier; }
}

public static class ES2
{
	static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
	public static string folder { get { return Path.Combine( Application.persistentDataPath, "ES2" ); } }

	static void Split( string identifier, out string file, out string tag ) {
		int i = identifier.IndexOf( "?tag=" );
		file = i < 0 ? identifier : identifier.Substring( 0, i );
		tag = i < 0 ? "" : identifier.Substring( i + 5 );
	}
	static string FilePath( string file ) { return Path.Combine( folder, Path.GetFileName( file ) ); }
	static Dictionary<string, string> Read( string file ) {
		string path = FilePath( file );
		if ( !File.Exists( path ) ) return new Dictionary<string, string>();
		return JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( path ) );
	}

	/// <summary>
	/// The settings argument is ignored here, so encrypt and saveLocation change nothing. Easy Save
	/// 2 itself applies them. Values are written as JSON rather than in Easy Save's own format.
	/// </summary>
	public static void Save<T>( T param, string identifier, ES2Settings settings ) {
		Split( identifier, out string file, out string tag );
		Dictionary<string, string> table = Read( file );
		table[ tag ] = JsonSerializer.Serialize( param, s_options );
		Directory.CreateDirectory( folder );
		File.WriteAllText( FilePath( file ), JsonSerializer.Serialize( table ) );
	}
	public static void Save<T>( List<T> param, string identifier, ES2Settings settings ) { Save<List<T>>( param, identifier, settings ); }

	public static T Load<T>( string identifier, ES2Settings settings ) {
		Split( identifier, out string file, out string tag );
		if ( !Read( file ).TryGetValue( tag, out string json ) ) throw new IOException( "ES2: no data under " + identifier );
		return JsonSerializer.Deserialize<T>( json, s_options );
	}
	public static List<T> LoadList<T>( string identifier, ES2Settings settings ) { return Load<List<T>>( identifier, settings ); }

	public static bool Exists( string identifier ) {
		Split( identifier, out string file, out string tag );
		return File.Exists( FilePath( file ) ) && ( tag == "" || Read( file ).ContainsKey( tag ) );
	}
	public static bool Exists( string identifier, ES2Settings settings ) { return Exists( identifier ); }

	public static string[] GetFiles( string path, string searchPattern ) {
		if ( !Directory.Exists( folder ) ) return new string[ 0 ];
		Regex re = new Regex( "^" + Regex.Escape( searchPattern ).Replace( "\\*", ".*" ).Replace( "\\?", "." ) + "$" );
		List<string> list = new List<string>();
		foreach ( string f in Directory.GetFiles( folder ) ) {
			string name = Path.GetFileName( f );
			if ( re.IsMatch( name ) ) list.Add( name );
		}
		list.Sort();
		return list.ToArray();
	}
}
