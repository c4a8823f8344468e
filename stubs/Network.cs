// Unity engine stand-in (not Unity): the legacy Network and NetworkView, plainly, between two runs of
// the game on this machine over a loopback TCP port. RPCs run the [RPC] method by name on the peer's
// matching NetworkView; Network.Instantiate makes the copy here and on the peer. See ENGINE.md.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public enum RPCMode { Others, All }

	public enum NetworkPeerType { Disconnected, Server, Client }

	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, AlreadyConnectedToAnotherServer, ConnectionFailed }

	public struct NetworkPlayer
	{
		public string ipAddress;
		public int port;
	}

	public class NetworkView : Behaviour
	{
		/// <summary>Scene views are numbered in creation order when their level loads; Network.Instantiate gives the others theirs.</summary>
		[NonSerialized] internal int viewID;
		[NonSerialized] internal bool owned = true;
		/// <summary>True unless a peer's Network.Instantiate made this copy.</summary>
		public bool isMine { get { return owned; } }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.All) Network.Invoke(gameObject, name, args);
			Network.Send(w => { w.Write((byte)1); w.Write(viewID); w.Write(name); Network.WriteArgs(w, args); });
		}
	}

	public static class Network
	{
		class Peer
		{
			public TcpClient client;
			public BinaryWriter writer;
			public NetworkPlayer player;
		}

		static readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action>();
		static readonly List<Peer> peers = new List<Peer>();
		static TcpListener listener;
		static int allocated;

		public static NetworkPeerType peerType { get; private set; }
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }
		public static NetworkPlayer[] connections { get { return peers.ConvertAll(p => p.player).ToArray(); } }

		/// <summary>
		/// The connections limit and useNat are ignored, and the listener binds only the loopback
		/// address, unlike Unity, which caps incoming connections at that number and listens beyond
		/// this machine.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			try
			{
				listener = new TcpListener(IPAddress.Loopback, listenPort);
				listener.Start();
			}
			catch (SocketException) { listener = null; return NetworkConnectionError.CreateSocketOrThreadFailure; }
			peerType = NetworkPeerType.Server;
			TcpListener listening = listener;
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = listening.AcceptTcpClient();
						inbox.Enqueue(() => Add(client));
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort)
		{
			if (peerType != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			var client = new TcpClient(AddressFamily.InterNetwork);
			// The connection is made before Connect returns, so failure shows as ConnectionFailed
			// here, unlike Unity, where Connect only starts the attempt and a failure arrives
			// later through OnFailedToConnect.
			try { client.Connect(IP, remotePort); }
			catch (SocketException) { client.Dispose(); return NetworkConnectionError.ConnectionFailed; }
			peerType = NetworkPeerType.Client;
			Add(client);
			return NetworkConnectionError.NoError;
		}

		/// <summary>
		/// The timeout is ignored and sockets close at once, unlike Unity, which uses it to wait
		/// while telling the other connections of the disconnection.
		/// </summary>
		public static void Disconnect(int timeout = 200)
		{
			listener?.Stop();
			listener = null;
			foreach (Peer p in peers) p.client.Close();
			peers.Clear();
			peerType = NetworkPeerType.Disconnected;
		}

		static void Add(TcpClient client)
		{
			var endPoint = (IPEndPoint)client.Client.RemoteEndPoint;
			var peer = new Peer { client = client, writer = new BinaryWriter(client.GetStream()), player = new NetworkPlayer { ipAddress = endPoint.Address.ToString(), port = endPoint.Port } };
			peers.Add(peer);
			new Thread(() => Read(peer)) { IsBackground = true }.Start();
		}

		static void Read(Peer peer)
		{
			try
			{
				var reader = new BinaryReader(peer.client.GetStream());
				while (true)
				{
					byte kind = reader.ReadByte();
					int viewID = kind == 1 ? reader.ReadInt32() : 0;
					string name = reader.ReadString();
					if (kind == 1)
					{
						object[] args = ReadArgs(reader);
						inbox.Enqueue(() => Deliver(viewID, name, args));
					}
					else
					{
						var position = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
						var rotation = new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
						var ids = new int[reader.ReadInt32()];
						for (int i = 0; i < ids.Length; i++) ids[i] = reader.ReadInt32();
						inbox.Enqueue(() => Spawn(name, position, rotation, ids, false));
					}
				}
			}
			catch (Exception) { }
			inbox.Enqueue(() => Drop(peer));
		}

		static void Drop(Peer peer)
		{
			if (!peers.Remove(peer)) return;
			peer.client.Close();
			if (isClient) peerType = NetworkPeerType.Disconnected;
		}

		/// <summary>Messages received are handled at the start of a frame, in order.</summary>
		internal static void Poll()
		{
			while (inbox.TryDequeue(out Action action)) action();
		}

		internal static void Send(Action<BinaryWriter> write)
		{
			foreach (Peer p in peers.ToArray())
			{
				try { write(p.writer); p.writer.Flush(); }
				catch (IOException) { Drop(p); }
			}
		}

		internal static void WriteArgs(BinaryWriter w, object[] args)
		{
			w.Write(args.Length);
			foreach (object a in args)
			{
				switch (a)
				{
					case int i: w.Write('i'); w.Write(i); break;
					case float f: w.Write('f'); w.Write(f); break;
					case bool b: w.Write('b'); w.Write(b); break;
					// A Vector3, Quaternion or any other type crosses as its text, so the
					// receiving [RPC] method gets a string where Unity would pass the value
					// itself.
					default: w.Write('s'); w.Write(Convert.ToString(a)); break;
				}
			}
		}

		static object[] ReadArgs(BinaryReader r)
		{
			var args = new object[r.ReadInt32()];
			for (int i = 0; i < args.Length; i++)
			{
				char tag = r.ReadChar();
				args[i] = tag == 'i' ? r.ReadInt32() : tag == 'f' ? r.ReadSingle() : tag == 'b' ? (object)r.ReadBoolean() : r.ReadString();
			}
			return args;
		}

		static void Deliver(int viewID, string name, object[] args)
		{
			foreach (GameObject go in Engine.Objects)
			{
				NetworkView view = go.networkView;
				if (view != null && view.viewID == viewID && viewID != 0 && go.activeInHierarchy) { Invoke(go, name, args); return; }
			}
		}

		/// <summary>Runs the [RPC] method of that name on every script of the object.</summary>
		internal static void Invoke(GameObject go, string name, object[] args)
		{
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (m == null || m.GetCustomAttribute<RPC>() == null) continue;
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { Engine.Error((MonoBehaviour)c, name, e.InnerException); }
			}
		}

		internal static void NumberSceneViews(List<GameObject> created)
		{
			int number = 0;
			foreach (GameObject go in created)
				foreach (Component c in go.components)
					if (c is NetworkView view) view.viewID = ++number;
		}

		static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int[] ids, bool mine)
		{
			foreach (GameObject prefab in Engine.Prefabs)
			{
				if (prefab.name != prefabName) continue;
				return (GameObject)Engine.Instantiate(prefab, position, rotation, copy =>
				{
					var views = (NetworkView[])copy.GetComponentsInChildren(typeof(NetworkView));
					for (int i = 0; i < views.Length && i < ids.Length; i++) { views[i].viewID = ids[i]; views[i].owned = mine; }
				});
			}
			Engine.Log("Network.Instantiate: no prefab " + prefabName);
			return null;
		}

		/// <summary>Makes the copy here (isMine) and on the peer, with the same view numbers on both.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			// The group argument is ignored, unlike Unity, which tags the instantiate message with
			// that group.
			var source = (GameObject)prefab;
			var ids = new int[source.GetComponentsInChildren(typeof(NetworkView)).Length];
			for (int i = 0; i < ids.Length; i++) ids[i] = (isServer ? 1 << 20 : 2 << 20) + ++allocated;
			GameObject copy = Spawn(source.name, position, rotation, ids, true);
			Send(w =>
			{
				w.Write((byte)2); w.Write(source.name);
				w.Write(position.x); w.Write(position.y); w.Write(position.z);
				w.Write(rotation.x); w.Write(rotation.y); w.Write(rotation.z); w.Write(rotation.w);
				w.Write(ids.Length);
				foreach (int id in ids) w.Write(id);
			});
			return copy;
		}

		internal static void Reset()
		{
			Disconnect();
			while (inbox.TryDequeue(out Action _)) { }
		}
	}
}
