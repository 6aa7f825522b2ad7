// Stand-in for Mirror networking: host mode in one process. A [Command] or [ClientRpc] method is a plain call, since
// the server and the local client are one process; NetworkWriter and NetworkReader write and read for real.
// A message between server and client is handled by the NetworkManager's Update in the frame after it was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public bool requiresAuthority = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkConnectionToClient connectionToClient { get; internal set; }

        public virtual void OnStartServer() { }

        public virtual void OnStartLocalPlayer() { }
    }

    public abstract class Transport : MonoBehaviour
    {
        public static Transport active;
    }

    public class NetworkConnectionToClient
    {
        internal const int LocalConnectionId = 0;

        public readonly int connectionId;

        internal NetworkConnectionToClient(int connectionId) => this.connectionId = connectionId;
    }

    public static class NetworkServer
    {
        public static bool isLoadingScene { get; internal set; }

        /// <summary>Starts the object as the connection's player on the server and, for the host's own connection, as the local player.</summary>
        public static void AddPlayerForConnection(NetworkConnectionToClient conn, GameObject player)
        {
            var behaviours = player.GetComponentsInChildren<NetworkBehaviour>(true);
            foreach (var behaviour in behaviours)
            {
                behaviour.connectionToClient = conn;
                behaviour.OnStartServer();
            }

            if (conn.connectionId != NetworkConnectionToClient.LocalConnectionId) return;
            foreach (var behaviour in behaviours) behaviour.OnStartLocalPlayer();
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton { get; private set; }

        public Transport transport;
        public string networkAddress = "localhost";
        public string onlineScene;
        public GameObject playerPrefab;

        private readonly List<(int Frame, Action Handle)> _messages = new();
        private int _lastConnectionId;

        public virtual void Awake() => singleton = this;

        /// <summary>Starts the server and loads the online scene; once it is loaded, the host's own client connects.</summary>
        public void StartHost()
        {
            NetworkServer.isLoadingScene = true;
            Send(() =>
            {
                SceneManager.SetActiveScene(SceneManager.CreateScene(onlineScene));
                NetworkServer.isLoadingScene = false;
                Connect(new NetworkConnectionToClient(NetworkConnectionToClient.LocalConnectionId));
            });
        }

        /// <summary>Joins the server of this process as another connection, as a client on localhost would.</summary>
        public void StartClient() => Connect(new NetworkConnectionToClient(++_lastConnectionId));

        public virtual void OnServerAddPlayer(NetworkConnectionToClient conn) { }

        private void Connect(NetworkConnectionToClient conn) => Send(() => OnServerAddPlayer(conn));

        private void Send(Action handle) => _messages.Add((Time.frameCount, handle));

        private void Update()
        {
            foreach (var message in _messages.Where(m => m.Frame < Time.frameCount).ToArray())
            {
                _messages.Remove(message);
                message.Handle();
            }
        }
    }

    public class NetworkWriter
    {
        private readonly MemoryStream _stream = new();
        private readonly BinaryWriter _writer;

        public NetworkWriter() => _writer = new BinaryWriter(_stream, Encoding.UTF8);

        public void Write(string value)
        {
            _writer.Write(value != null);
            if (value != null) _writer.Write(value);
        }

        public void Write(byte[] value)
        {
            _writer.Write(value?.Length ?? -1);
            if (value != null) _writer.Write(value);
        }

        public byte[] ToArray()
        {
            _writer.Flush();
            return _stream.ToArray();
        }
    }

    public class NetworkReader
    {
        private readonly BinaryReader _reader;

        public NetworkReader(byte[] bytes) => _reader = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);

        public string ReadString() => _reader.ReadBoolean() ? _reader.ReadString() : null;

        public byte[] ReadBytesAndSize()
        {
            var count = _reader.ReadInt32();
            return count < 0 ? null : _reader.ReadBytes(count);
        }
    }
}

namespace kcp2k
{
    /// <summary>Mirror's default transport; the host and its clients here are one process.</summary>
    public class KcpTransport : Mirror.Transport { }
}
