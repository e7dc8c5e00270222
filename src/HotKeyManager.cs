/*
 * Saves the map when S is released while a Ctrl or Command key is held, merging quick repeats into
 * a single save.
 */
using UnityEngine;
using System;
using UniRx;

public class HotKeyManager : Singleton<HotKeyManager>
{
    protected HotKeyManager() { }
    
    void Awake()
    {
        // Ctrl+S键
        var saveKeyPresses = Observable.EveryUpdate()
            .Where(_ => (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)
                || Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand)) && Input.GetKeyUp(KeyCode.S));

        // Buffer closes each batch when the throttled copy fires, which happens after 100 ms with
        // no new press, so three quick presses give one log line and one SaveMap call.
        saveKeyPresses.Buffer(saveKeyPresses.Throttle(TimeSpan.FromMilliseconds(100)))
            .Subscribe(_ =>
            {
                MapToolManager.Instance.Log("HOTKEY[Ctrl+S] Pressed.");
                MapToolManager.Instance.SaveMap();
            });
    }
}
