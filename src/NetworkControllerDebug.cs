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
        this.m_isConnected = true;
        Network.Instantiate(this.m_prefab, new Vector3(float.Parse(this.m_posX, System.Globalization.CultureInfo.InvariantCulture), 0f, float.Parse(this.m_posZ, System.Globalization.CultureInfo.InvariantCulture)), base.transform.rotation, 1);
    }

    public void OnConnectedToServer()
    {
        this.m_isConnected = true;
        Network.Instantiate(this.m_prefab, new Vector3(float.Parse(this.m_posX, System.Globalization.CultureInfo.InvariantCulture), 0f, float.Parse(this.m_posZ, System.Globalization.CultureInfo.InvariantCulture)), base.transform.rotation, 1);
    }

    public void OnDisconnectedFromServer()
    {
        this.m_isConnected = false;
    }

    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        Network.DestroyPlayerObjects(pl);
    }

    public void OnGUI()
    {
        if (this.m_isConnected)
        {
            return;
        }
        this.m_hostIpAddr = GUI.TextField(new Rect(10f, 10f, 90f, 20f), this.m_hostIpAddr);
        this.m_port = GUI.TextField(new Rect(10f, 40f, 90f, 20f), this.m_port);
        this.m_posX = GUI.TextField(new Rect(10f, 120f, 40f, 20f), this.m_posX);
        this.m_posZ = GUI.TextField(new Rect(60f, 120f, 40f, 20f), this.m_posZ);
        if (GUI.Button(new Rect(10f, 150f, 90f, 20f), "host"))
        {
            Network.InitializeServer(1, int.Parse(this.m_port), false);
        }
        if (GUI.Button(new Rect(10f, 180f, 90f, 20f), "Connect"))
        {
            Network.Connect(this.m_hostIpAddr, int.Parse(this.m_port));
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
