/*
 * Shares text and a URL, optionally with an image file name, through an Android Java plugin class.
 * The public methods pass straight to private ones. Each of those creates the Java object, calls
 * execShare or execShareWithImage with the same arguments, and disposes the object afterwards.
 */
using System;
using UnityEngine;

namespace Pririmex
{
    public class PostSNS : MonoBehaviour
    {
        String javaClassName = "jp.co.pririmex.unityplugin.postsns.AbstractSender";

        public void Share(string message, string url)
        {
            SharePost(message, url);
        }
        public void ShareWithImage(string message, string url, string screenShotFileName)
        {
            SharePostWithImage(message, url, screenShotFileName);
        }

        void SharePost(string message, string url)
        {
            Debug.Log("SharePost message = " + message);
            // The using block releases the Java object reference once the call returns, and each
            // share creates a new object.
            using (AndroidJavaObject plugin =
                        new AndroidJavaObject(javaClassName))
            {
                plugin.Call(
                        "execShare",
                        message,
                        url);
            }
        }

        void SharePostWithImage(string message, string url, string screenShotFileName)
        {
            Debug.Log("SharePostWithImage message = " + message + " url = " + url + " filename = " + screenShotFileName);
            using (AndroidJavaObject plugin =
                        new AndroidJavaObject(javaClassName))
            {
                plugin.Call(
                        "execShareWithImage",
                        message,
                        url,
                        screenShotFileName);
            }
        }


    }
}
