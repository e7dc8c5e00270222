using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by asset name (see SoundCommon). One BGM plays at a time; effects are
/// one-shots unless started with loop, and looping effects run until StopEffect or StopAll.
/// The BGM and effect switches (GameGlobalData.isBGM / isEffect) are checked on every play, so
/// turning BGM off and then entering a scene does not restart the music.
/// There is no audio device here: what plays is kept and written to the log.
/// </summary>
public static class AudioManager
{
    private static string currentBGM = null;
    private static bool isBGMLoop = false;
    private static List<string> loopEffects = new List<string>();

    public static void PlayBGM(string bgmName, bool loop = true)
    {
        if (!GameGlobalData.isBGM)
            return;

        // A new BGM replaces the one playing.
        currentBGM = bgmName;
        isBGMLoop = loop;
        Debug.Log("[Audio] BGM " + bgmName + (isBGMLoop ? " (loop)" : ""));
    }

    public static void PlayEffect(string effectName, bool loop = false)
    {
        if (!GameGlobalData.isEffect)
            return;

        if (loop)
        {
            if (loopEffects.Contains(effectName))
                return;
            loopEffects.Add(effectName);
        }
        Debug.Log("[Audio] Effect " + effectName + (loop ? " (loop)" : ""));
    }

    public static void StopEffect(string effectName)
    {
        loopEffects.Remove(effectName);
        Debug.Log("[Audio] Stop effect " + effectName);
    }

    /// <summary>
    /// Stops the BGM and every effect.
    /// </summary>
    public static void StopAll()
    {
        if (currentBGM != null)
            Debug.Log("[Audio] Stop BGM " + currentBGM);

        currentBGM = null;
        isBGMLoop = false;
        loopEffects.Clear();
    }
}
