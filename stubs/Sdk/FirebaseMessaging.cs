// Stand-in for the Firebase Messaging plug-in (an outside push service): it hands each subscriber
// a push token made from the device id, as the service does once it has registered the device.
using System;
using UnityEngine;

namespace Firebase.Messaging
{
    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
        public TokenReceivedEventArgs(string token) { Token = token; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { value(null, new TokenReceivedEventArgs("push-" + SystemInfo.deviceUniqueIdentifier)); }
            remove { }
        }
    }
}
