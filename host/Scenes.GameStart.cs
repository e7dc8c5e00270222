using UnityEngine;

/// <summary>Scene "GameStart" (boot): GameStart jumps to the lobby; the managers that live for the whole run.</summary>
public static partial class Scenes
{
    static void BuildGameStart()
    {
        Root("GameStart", typeof(GameStart));
        Locale();
        // The boot scene's managers, kept for the whole run.
        UnityEngine.Object.DontDestroyOnLoad(Root("Managers", typeof(LocalPushManager), typeof(InAppManager), typeof(LocalDataManager)));
    }
}
