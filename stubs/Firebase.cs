// Stand-in for Firebase Cloud Messaging (Firebase.Messaging), the push server: a plain stand-in.
// A new subscriber to TokenReceived gets this device's registration token; Deliver is the server's
// side and hands a message to MessageReceived.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Messaging
{
    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public class MessageData : Dictionary<string, string>
    {
        public override string ToString() { return "{" + string.Join(", ", this.Select(p => p.Key + ": " + p.Value)) + "}"; }
    }

    public class FirebaseMessage
    {
        public string From { get; internal set; }
        public MessageData Data { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        private static readonly string token = Guid.NewGuid().ToString("N");
        private static EventHandler<MessageReceivedEventArgs> messageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { value(null, new TokenReceivedEventArgs { Token = token }); }
            remove { }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add { messageReceived += value; }
            remove { messageReceived -= value; }
        }

        /// <summary>Server-side: sends a message from a sender to this device.</summary>
        public static void Deliver(string from, MessageData data)
        {
            messageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = new FirebaseMessage { From = from, Data = data } });
        }

        internal static void Reset() { messageReceived = null; }
    }
}
