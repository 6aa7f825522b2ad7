// Stand-in for Mirror networking: host mode in one process. A [Command] or [ClientRpc] method is a plain call, since
// the server and the local client are one process; NetworkWriter and NetworkReader write and read for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public bool requiresAuthority = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour { }

    public abstract class Transport : MonoBehaviour
    {
        public static Transport active;
    }

    public static class NetworkServer
    {
        public static bool isLoadingScene { get; internal set; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public Transport transport;
        public string networkAddress = "localhost";

        public virtual void StartHost() { }

        public virtual void StartClient() { }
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
