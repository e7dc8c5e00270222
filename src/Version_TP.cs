/*
 * Singleton that holds version numbers and platform flags. Start sets the device text to "android"
 * and isAmazon to false, and GetVersion returns versionAndroid.
 */
using UnityEngine;
using SimpleJSON;
using JsonFx.Json;


public class Version_TP : Singleton<Version_TP>
{
    public int versionIOS = 0;
    public int versionAndroid = 0;
    public string versionString;

    public string Device_Text = "android";
    public bool isAmazon = false;

    public bool isDevVersion = false;

	protected Version_TP() {}

    void Start()
    {
        Device_Text = "android";
        isAmazon = false;
        Debug.Log("cd" + Device_Text);
    }

    public int GetVersion()
    {
        // Always returns the Android number, even though versionIOS also exists.
        return versionAndroid;
    }
}
