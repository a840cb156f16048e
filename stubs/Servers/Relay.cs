// Stand-in for the Photon cloud: a relay on 127.0.0.1 that keeps rooms and players, lists rooms to the clients in
// the lobby and forwards instantiations and RPCs to the other players of a room. A room keeps its instantiations
// (the room cache) for the players who join later, until their owner leaves. One JSON message a line over TCP.
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;

public class Relay
{
	class Client
	{
		public TcpClient tcp;
		public StreamWriter writer;
		public Room room;
		public int actorNr;
		public void Send( JsonObject msg ) { lock ( this ) { try { writer.WriteLine( msg.ToJsonString() ); } catch ( IOException ) { } catch ( ObjectDisposedException ) { } } }
	}
	class Room
	{
		public string name;
		public int maxPlayers = 2;
		public JsonObject props = new JsonObject();
		public List<Client> members = new List<Client>();
		public List<KeyValuePair<Client, JsonObject>> cache = new List<KeyValuePair<Client, JsonObject>>();
		public int nextActor = 1;
	}

	readonly TcpListener m_listener;
	readonly List<Client> m_clients = new List<Client>();
	readonly Dictionary<string, Room> m_rooms = new Dictionary<string, Room>();
	int m_roomCount;
	public int port { get; }

	public Relay( int port ) {
		m_listener = new TcpListener( IPAddress.Loopback, port );
		m_listener.Start();
		this.port = ( ( IPEndPoint )m_listener.LocalEndpoint ).Port;
		new Thread( Accept ) { IsBackground = true }.Start();
	}

	public void Stop() { m_listener.Stop(); lock ( m_rooms ) foreach ( Client c in m_clients.ToArray() ) c.tcp.Close(); }

	void Accept() {
		try {
			while ( true ) {
				TcpClient tcp = m_listener.AcceptTcpClient();
				Client c = new Client { tcp = tcp, writer = new StreamWriter( tcp.GetStream() ) { AutoFlush = true } };
				lock ( m_rooms ) m_clients.Add( c );
				new Thread( () => Serve( c ) ) { IsBackground = true }.Start();
			}
		} catch ( SocketException ) { } catch ( ObjectDisposedException ) { }
	}

	static JsonObject Msg( string op ) { return new JsonObject { [ "op" ] = op }; }

	void Serve( Client c ) {
		try {
			StreamReader reader = new StreamReader( c.tcp.GetStream() );
			string line;
			while ( ( line = reader.ReadLine() ) != null ) {
				JsonObject msg = JsonNode.Parse( line ).AsObject();
				lock ( m_rooms ) Handle( c, msg );
			}
		} catch ( IOException ) { } catch ( ObjectDisposedException ) { }
		lock ( m_rooms ) {
			Leave( c );
			m_clients.Remove( c );
		}
		c.tcp.Close();
	}

	JsonObject RoomList() {
		JsonArray rooms = new JsonArray();
		foreach ( Room r in m_rooms.Values ) {
			rooms.Add( new JsonObject { [ "name" ] = r.name, [ "count" ] = r.members.Count, [ "max" ] = r.maxPlayers, [ "props" ] = r.props.DeepClone() } );
		}
		JsonObject msg = Msg( "roomList" );
		msg[ "rooms" ] = rooms;
		return msg;
	}
	void BroadcastRoomList() {
		JsonObject list = RoomList();
		foreach ( Client c in m_clients ) { if ( c.room == null ) c.Send( list ); }
	}
	JsonObject RoomState( string op, Room r ) {
		JsonObject msg = Msg( op );
		msg[ "room" ] = r.name;
		msg[ "count" ] = r.members.Count;
		msg[ "props" ] = r.props.DeepClone();
		return msg;
	}

	void Enter( Client c, Room r ) {
		r.members.Add( c );
		c.room = r;
		c.actorNr = r.nextActor++;
		JsonObject joined = RoomState( "joinedRoom", r );
		joined[ "actorNr" ] = c.actorNr;
		c.Send( joined );
		foreach ( var cached in r.cache ) c.Send( ( JsonObject )cached.Value.DeepClone() );
		foreach ( Client o in r.members ) { if ( o != c ) o.Send( RoomState( "playerJoined", r ) ); }
		BroadcastRoomList();
	}

	void Leave( Client c ) {
		Room r = c.room;
		if ( r == null ) return;
		r.members.Remove( c );
		r.cache.RemoveAll( cached => cached.Key == c );
		c.room = null;
		foreach ( Client o in r.members ) o.Send( RoomState( "playerLeft", r ) );
		if ( r.members.Count == 0 ) m_rooms.Remove( r.name );
		BroadcastRoomList();
	}

	void Handle( Client c, JsonObject msg ) {
		switch ( ( string )msg[ "op" ] ) {
		case "connect":
			c.Send( Msg( "joinedLobby" ) );
			c.Send( RoomList() );
			break;
		case "create": {
				// A max of 0 lets no one join after the creator, whereas the Photon server reads 0
				// as no player limit.
				Room r = new Room { name = ( string )msg[ "room" ] ?? "room" + ( ++m_roomCount ), maxPlayers = ( int? )msg[ "max" ] ?? 2 };
				if ( msg[ "props" ] is JsonObject props ) r.props = ( JsonObject )props.DeepClone();
				// A name already in use replaces that room in the list; the Photon server refuses
				// to create a room whose name exists.
				m_rooms[ r.name ] = r;
				Enter( c, r );
			}
			break;
		case "join": {
				if ( m_rooms.TryGetValue( ( string )msg[ "room" ] ?? "", out Room r ) && r.members.Count < r.maxPlayers ) Enter( c, r );
				else c.Send( Msg( "joinFailed" ) );
			}
			break;
		case "joinRandom": {
				Room r = m_rooms.Values.FirstOrDefault( x => x.members.Count < x.maxPlayers );
				if ( r != null ) Enter( c, r );
				else c.Send( Msg( "randomFailed" ) );
			}
			break;
		case "leave":
			Leave( c );
			c.Send( Msg( "leftRoom" ) );
			c.Send( Msg( "joinedLobby" ) );
			c.Send( RoomList() );
			break;
		case "setProps":
			if ( c.room != null && msg[ "props" ] is JsonObject set ) {
				foreach ( var kv in set ) c.room.props[ kv.Key ] = kv.Value?.DeepClone();
				foreach ( Client o in c.room.members ) o.Send( RoomState( "roomUpdate", c.room ) );
				BroadcastRoomList();
			}
			break;
		case "instantiate":
		case "rpc":
			if ( c.room != null ) {
				if ( ( string )msg[ "op" ] == "instantiate" ) c.room.cache.Add( new KeyValuePair<Client, JsonObject>( c, ( JsonObject )msg.DeepClone() ) );
				foreach ( Client o in c.room.members ) { if ( o != c ) o.Send( ( JsonObject )msg.DeepClone() ); }
			}
			break;
		}
	}
}
