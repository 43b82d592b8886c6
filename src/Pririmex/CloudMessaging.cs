/*
 * Subscribes in Awake to Firebase Cloud Messaging's static token and message events and only logs
 * what arrives: the registration token, and each message's sender and data. Application pause
 * changes are logged as well.
 */
using UnityEngine;
using Firebase;
using Firebase.Messaging;

namespace Pririmex
{
    public class CloudMessaging : MonoBehaviour
    {
        void Awake()
        {
            Debug.Log("[CloudMessaging] Awake start");
            // These are static events, so the handlers are attached when the component wakes.
            FirebaseMessaging.TokenReceived += OnTokenReceived;
            FirebaseMessaging.MessageReceived += OnMessageReceived;
            Debug.Log("[CloudMessaging] Awake end");
        }

        void OnApplicationPause(bool pauseStatus)
        {
            Debug.Log("OnApplicationPause pauseStatus=" + pauseStatus);
        }

        private void OnTokenReceived(object sender, TokenReceivedEventArgs token)
        {
            Debug.Log("[CloudMessaging] OnTokenReceived Registration Token: " + token.Token);
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            Debug.Log("[CloudMessaging] OnMessageReceived a new message from: " + e.Message.From + " message: " + e.Message.Data);
        }
    }
}
