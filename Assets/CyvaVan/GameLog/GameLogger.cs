/*
 * Shows game log messages on every client through Mirror. Log sends a command to the server, which
 * relays it as a ClientRpc, and each client shows it as a pooled on-screen element. Messages
 * logged before an instance exists wait in a static queue until Update sends them. LogLocal shows
 * a message only on the calling peer. Messages cross the network as their type's
 * assembly-qualified name plus raw bytes.
 */
using CyvaVan.Util;
using Mirror;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyvaVan.GameLog
{
    public class GameLogger : NetworkBehaviour
    {
        [SerializeField] private int maxElementCount = 10;

        private static GameLogger _instance;
        private static readonly Queue<NetworkStringData> LogQueue = new();

        private readonly Queue<GameLogElement> _elementQueue = new();

        [SerializeField] private GameLogElement originElement;

        private void Awake()
        {
            originElement.gameObject.SetActive(false);
            // The instance whose Awake runs last becomes the static target of Log and LogLocal.
            _instance = this;
        }

        public static void Log<T>(T message) where T : INetworkString
        {
            var data = NetworkStringData.From(message);

            if (_instance)
            {
                _instance.CmdLog(data);
                return;
            }
            
            // Held until an instance's Update sends it.
            LogQueue.Enqueue(data);
        }

        public static void LogLocal<T>(T message) where T : INetworkString
        {
            var data = NetworkStringData.From(message);
            
            if (_instance)
            {
                _instance.LocalLog(data);
            }
        }

        private void Update()
        {
            while (LogQueue.Count > 0)
            {
                CmdLog(LogQueue.Dequeue());
            }
        }

        [Command(requiresAuthority = false)]
        private void CmdLog(NetworkStringData data)
        {
            RpcLog(data);
        }

        [ClientRpc]
        private void RpcLog(NetworkStringData data)
        {
            LocalLog(data);
        }

        public void LocalLog(NetworkStringData data)
        {
            var element = PoolManager.Get(originElement, transform);
            
            element.SetData(data);
            element.gameObject.SetActive(true);
        
            element.EnableAnimation();
            element.OnReleased += OnElementOnReleased;
            _elementQueue.Enqueue(element);

            // With maxElementCount 10, the eleventh element brings the count to 11, so the oldest
            // is removed from the queue and disabled.
            if (_elementQueue.Count <= maxElementCount) return;

            var dequeueElement = _elementQueue.Dequeue();
            dequeueElement.ClearEvent();
            dequeueElement.Disable();
        }

        private void OnElementOnReleased()
        {
            // Removes the front entry rather than the released element, so elements are assumed to
            // release in the order they were added.
            _elementQueue.Dequeue();
        }
    }
}

public static class NetworkStringExtension
{
    public static void WriteNetworkString(this NetworkWriter writer, NetworkStringData networkString)
    {
        writer.Write(networkString.Type.AssemblyQualifiedName);
        writer.Write(networkString.Data);
    }

    public static NetworkStringData ReadNetworkString(this NetworkReader reader)
    {
        // An unresolvable type name throws rather than giving a null Type.
        var type = Type.GetType(reader.ReadString()) ?? throw new NullReferenceException();
        var data = reader.ReadBytesAndSize();
        return new NetworkStringData
        {
            Type = type,
            Data = data
        };
    }
}
