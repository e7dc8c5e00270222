/*
 * Bridges Unity code to a native Android Java plugin: each method checks that it runs on Android,
 * opens an AndroidJavaClass for the plugin and calls one static Java method. The class handle is
 * disposed at the end of the using block. On other platforms the calls do nothing.
 */
using UnityEngine;


public class AndroidNativeUtils
{
	
	public static string SENDER_ID = "YOUR_SENDER_ID";
    private const string CLASS_NAME = "com.dorteria.androidutils.AndroidNativeUtils";
    private static GameObject _receiver;

	public static void Initialize()
	{
	}
	
	public static void CheckFBPushOpen()
    {
        if( Application.platform == RuntimePlatform.Android )
        {
            using( var pluginClass = new AndroidJavaClass( CLASS_NAME ) )
            {
                pluginClass.CallStatic( "ResumeEvent" );
            }
        }
    }

	public static void SendToFacebookPushToken(string token)
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			using( var pluginClass = new AndroidJavaClass( CLASS_NAME ) )
			{
				pluginClass.CallStatic( "SendToFacebookPushToken", token );
			}
		}
	}
	public static void ShowToast(string message) {
		if( Application.platform == RuntimePlatform.Android )
		{
			using( var pluginClass = new AndroidJavaClass( "com.dorteria.androidutils.Util" ) )
			{
				pluginClass.CallStatic( "showToast", message );
			}
		}
	}

	/// <summary>
	/// Returns the plugin's getMediaVolume value on Android and 0 everywhere else, so 0 also stands
	/// for a non-Android build.
	/// </summary>
	public static  int GetMediaVolume()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			using( var pluginClass = new AndroidJavaClass( CLASS_NAME ) )
			{
				return pluginClass.CallStatic<int>( "getMediaVolume" );
			}
		}
		
		return 0;
	}

}
