using UnityEngine;

/// <summary>
/// The direct-connect screen of a multiplayer game. MainMenu instantiates it from the
/// DirectConnectGUI prefab and shows Page.DirectConnectGUI, which it does not draw itself; once
/// Network.connections is not empty, MainMenu's LateUpdate takes over with the car selection.
/// </summary>
[System.Serializable]
public class ConnectGui : MonoBehaviour {

	public string remoteIP = "127.0.0.1";
	public string remotePort = "25000";
	public int maxConnections = 1;
	private string connectionError = System.String.Empty;

	/// <summary>
	/// Kept across level loads: MainMenu's DestroyConnectGui destroys it with the connection, also
	/// after a race, and does not create it again while connected.
	/// </summary>
	public void Awake () {
		DontDestroyOnLoad(this);
	}

	public void OnGUI () {
		GUILayout.BeginArea(new Rect(10, 10, 305, 300));
		if (Network.peerType == NetworkPeerType.Disconnected) {
			GUILayout.Label("IP address");
			remoteIP = GUILayout.TextField(remoteIP);
			GUILayout.Label("Port");
			remotePort = GUILayout.TextField(remotePort);
			if (GUILayout.Button("Start Server")) {
				connectionError = ErrorText(Network.InitializeServer(maxConnections, int.Parse(remotePort), false));
			}
			if (GUILayout.Button("Connect")) {
				connectionError = ErrorText(Network.Connect(remoteIP, int.Parse(remotePort)));
			}
			if (connectionError != System.String.Empty) GUILayout.Label(connectionError);
		} else {
			GUILayout.Label("Status: " + Network.peerType + ", connections: " + Network.connections.Length);
		}
		GUILayout.EndArea();
	}

	string ErrorText (NetworkConnectionError error) {
		return error == NetworkConnectionError.NoError ? System.String.Empty : "Could not connect: " + error;
	}
}
