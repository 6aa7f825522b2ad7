/*
 * Packs a message as its runtime type plus UTF-8 JSON for sending, and turns it back into text by
 * deserialising to that type and calling ToString.
 */
using System;
using System.Text;
using Newtonsoft.Json;

namespace CyvaVan.Util
{
    public struct NetworkStringData
    {
        public Type Type;
        public byte[] Data;

        public static NetworkStringData From<T>(T message) where T : INetworkString => new()
        {
            // Uses the runtime type, not T, so a message passed as the interface still comes back
            // as its concrete class.
            Type = message.GetType(),
            Data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message))
        };

        public string Text => JsonConvert.DeserializeObject(Encoding.UTF8.GetString(Data), Type).ToString();
    }
}
