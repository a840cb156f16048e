/*
 * Small host-or-join test built on Unity's legacy Network API. While not connected, OnGUI shows
 * fields for address, port and spawn position. "host" starts a server that allows one connection,
 * and "Connect" joins one. Both success callbacks hide the form and network-instantiate m_prefab
 * at the typed x and z.
 */
using System.Globalization;
using UnityEngine;

public class NetworkControllerDebug : CmnBase
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnServerInitialized()
    {
        m_isConnected = true;
        // Parsed with the invariant culture, so "1.5" always uses a dot. Text that is not a number
        // throws FormatException here, after m_isConnected is already set. Group 1 is used for the
        // spawned object.
        Network.Instantiate(m_prefab, new Vector3(float.Parse(m_posX, CultureInfo.InvariantCulture), 0f, float.Parse(m_posZ, CultureInfo.InvariantCulture)), transform.rotation, 1);
    }

    public void OnConnectedToServer()
    {
        m_isConnected = true;
        Network.Instantiate(m_prefab, new Vector3(float.Parse(m_posX, CultureInfo.InvariantCulture), 0f, float.Parse(m_posZ, CultureInfo.InvariantCulture)), transform.rotation, 1);
    }

    public void OnDisconnectedFromServer()
    {
        // Clearing the flag shows the connection form again.
        m_isConnected = false;
    }

    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        // On the host, removes every networked object the departing player owned.
        Network.DestroyPlayerObjects(pl);
    }

    public void OnGUI()
    {
        // Once connected, nothing is drawn.
        if (m_isConnected)
        {
            return;
        }
        m_hostIpAddr = GUI.TextField(new Rect(10f, 10f, 90f, 20f), m_hostIpAddr);
        m_port = GUI.TextField(new Rect(10f, 40f, 90f, 20f), m_port);
        m_posX = GUI.TextField(new Rect(10f, 120f, 40f, 20f), m_posX);
        m_posZ = GUI.TextField(new Rect(60f, 120f, 40f, 20f), m_posZ);
        if (GUI.Button(new Rect(10f, 150f, 90f, 20f), "host"))
        {
            // int.Parse throws on a port field that is not a number. false turns off NAT
            // punchthrough.
            Network.InitializeServer(1, int.Parse(m_port), false);
        }
        if (GUI.Button(new Rect(10f, 180f, 90f, 20f), "Connect"))
        {
            Network.Connect(m_hostIpAddr, int.Parse(m_port));
        }
    }

    public bool m_isHost;

    public GameObject m_prefab;

    private bool m_isConnected;

    private string m_port = "28564";

    private string m_hostIpAddr = "192.168.0.3";

    private string m_posX = "0.0";

    private string m_posZ = "0.0";
}
