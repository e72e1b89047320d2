/*
 * Reads server, channel and version strings through static calls on an Android Java class. Each
 * getter falls back to a built-in default when the Java side returns null or empty. The
 * MMConstrant property binds the class lazily on first use and also captures the Unity player's
 * current activity, which every getter passes as the first argument. This needs an Android player.
 */
using UnityEngine;
using System;  

public class EternalPlugin
{
		private static AndroidJavaObject currentActivity = null;
		private static AndroidJavaClass mmConstrant = null;	
        /// <summary>
        /// Fallback values returned when the Java side supplies nothing.
        /// </summary>
        public static string DefaultVersion = "0.16";
        public static string DefalutChannel = "mm";
        public static string SERVERHOST = "http://game-server.example/";
        public static string Money = "rmb ";
		private static AndroidJavaClass MMConstrant
		{
			get
			{
				// currentActivity is set only here. Each getter reads it right after reaching
				// MMConstrant, and C# evaluates the call's receiver before its arguments, so it is
				// set in time.
				if (mmConstrant == null)
				{ 		
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
					mmConstrant = new AndroidJavaClass("com.dorrora.common.EternalConstrant");
				}
				return mmConstrant;
			}
		}

    public static string getServer()
    {
        string server = null;
        server = MMConstrant.CallStatic<String>("getServer", currentActivity);
        if (String.IsNullOrEmpty(server))
        {
            server = SERVERHOST;
        }
        return server;

    }

    public static string getChannel()
    {
        string channel = null;
        channel = MMConstrant.CallStatic<String>("getChannel", currentActivity);
        if (String.IsNullOrEmpty(channel))
        {
            channel = DefalutChannel;
        }
        return channel;
    }

    public static string getVersion()
    {
        string version = null;
        version = MMConstrant.CallStatic<String>("getVersion", currentActivity);
        if (String.IsNullOrEmpty(version))
        {
            version = DefaultVersion;
        }
        return version;
    }
}
