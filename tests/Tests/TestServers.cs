// Test helper: the stand-in servers, started once in this process on free ports, with the settings pointing at them;
// and a bare relay client that plays a second player in the lobby.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;

public static class TestServers
{
	public static readonly WebApplication app;
	public static readonly Relay relay;
	public static readonly string url;

	/// <summary>
	/// Runs once per process, before any static member is used, so the settings point at the
	/// servers before game code reads them. Port 0 lets the system pick a free port.
	/// </summary>
	static TestServers() {
		app = StandInServers.Start( "http://127.0.0.1:0", out relay );
		// The address as bound, so it carries the real port rather than 0.
		url = app.Urls.First();
		Environment.SetEnvironmentVariable( "SERVER_URL", url + "/cf_server/" );
		Environment.SetEnvironmentVariable( "VERCHECK_SERVER_URL", url + "/~lobby/isVcState.html" );
		Environment.SetEnvironmentVariable( "TWITTER_SERVER_OPINION", url + "/ISChatServer/lobbyNotice" );
		Environment.SetEnvironmentVariable( "LOBBY_SERVER_URL", url + "/ISChatServer/chatRoomGetMessageList" );
		Environment.SetEnvironmentVariable( "PHOTON_SERVER", "127.0.0.1:" + relay.port );
	}
	/// <summary>
	/// Empty on purpose: calling it is enough to run the static constructor.
	/// </summary>
	public static void Start() { }

	/// <summary>another player on the relay</summary>
	public class Player : IDisposable
	{
		/// <summary>
		/// Connects as soon as the object is built, before the constructor body sends "connect".
		/// </summary>
		readonly TcpClient m_tcp = new TcpClient( "127.0.0.1", relay.port );
		readonly StreamWriter m_writer;
		readonly StreamReader m_reader;
		public Player() {
			// A silent relay makes ReadLine throw after five seconds instead of hanging the test.
			m_tcp.ReceiveTimeout = 5000;
			// Each line must go out at once; without AutoFlush a message could sit in the buffer
			// while Receive waits for the reply.
			m_writer = new StreamWriter( m_tcp.GetStream() ) { AutoFlush = true };
			m_reader = new StreamReader( m_tcp.GetStream() );
			Send( new JsonObject { [ "op" ] = "connect" } );
		}
		public void Send( JsonObject msg ) { m_writer.WriteLine( msg.ToJsonString() ); }
		/// <summary>the next message of the given op</summary>
		public JsonObject Receive( string op ) {
			string line;
			// Messages of other ops are dropped for good. Null means the relay closed the stream.
			while ( ( line = m_reader.ReadLine() ) != null ) {
				JsonObject msg = JsonNode.Parse( line ).AsObject();
				if ( ( string )msg[ "op" ] == op ) return msg;
			}
			return null;
		}
		/// <summary>an RPC to the other players, as PhotonView.RPC sends it</summary>
		public void Rpc( int viewId, string method, params JsonNode[] args ) {
			Send( new JsonObject { [ "op" ] = "rpc", [ "viewId" ] = viewId, [ "method" ] = method, [ "args" ] = new JsonArray( args ) } );
		}
		/// <summary>
		/// Each argument is wrapped in an object whose key gives its type: i, s or f.
		/// </summary>
		public static JsonNode I( int v ) { return new JsonObject { [ "i" ] = v }; }
		public static JsonNode S( string v ) { return new JsonObject { [ "s" ] = v }; }
		public static JsonNode F( float v ) { return new JsonObject { [ "f" ] = v }; }
		public void Dispose() { m_tcp.Close(); }
	}
}
