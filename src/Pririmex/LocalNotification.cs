/*
 * Schedules and cancels local notifications through an Android Java plugin class. Each call
 * creates a fresh AndroidJavaObject and disposes it when the call returns. Awake creates the
 * notification channel first. addLocalNotification always cancels any notification with the same
 * tag before it decides whether to schedule a new one.
 */
using System;
using UnityEngine;

namespace Pririmex
{
    public class LocalNotification : MonoBehaviour
    {

        bool canNotification = true;

        String javaClassName = "jp.co.pririmex.unityplugin.localnotification.LocalNotification";

        void Awake()
        {
            // The channel is created when the component wakes, before any notification is added.
            createNotificationChannelAndroid("通知用のチャンネル");
        }
        private void createNotificationChannelAndroid(String chanelId)
        {
            Debug.Log("[LocalNotification]create channel start");
            using (AndroidJavaObject notification = new AndroidJavaObject(javaClassName))
            {
                Debug.Log("[LocalNotification]create channel call");
                notification.Call("createChannel", chanelId);
                Debug.Log("[LocalNotification]create channel call end");
            }
            Debug.Log("[LocalNotification]create channel end");
        }

        public void addLocalNotification(String message, int tag, long time)
        {
            // The cancel runs before the checks below, so a call with canNotification false or
            // with time 0 only removes the notification with that tag.
            CancelLocalNotification(tag);
            if (!canNotification)
            {
                return;
            }
            if (time == 0)
            {
                return;
            }
            Debug.Log("LocalNotification");
            addLocalNotificationAndroid(message, tag, time);
        }
        void addLocalNotificationiOS(String message, int tag, long time)
        {
        }
        void addLocalNotificationAndroid(String message, int tag, long time)
        {
            //Call Android Local Notice
            using (AndroidJavaObject notification =
                        new AndroidJavaObject(javaClassName))
            {
                // time is narrowed with an int cast, so it must fit in an int. The notification
                // title is the app's product name, and the tag identifies the notification for a
                // later cancel.
                notification.Call(
                        "addLocalNotification",
                        message,
                        Application.productName,
                        (int)time,
                        tag
                        );
            }
        }
        public void CancelLocalNotification(int tag)
        {
            using (AndroidJavaObject notification = new AndroidJavaObject(javaClassName))
            {
                notification.Call("cancelLocalNotification", tag);
            }
        }

    }
}
