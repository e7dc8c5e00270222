/*
 * Boot script that caps the frame rate at 60. While CURRENT_SCENE is still 0 it moves on to the
 * lobby scene, and in dev builds it attaches a debugger initializer as a child object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameStart : Singleton<GameStart> {

    protected GameStart() { }

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;

        if (GameGlobalData.CURRENT_SCENE == 0)
        {
            StartCoroutine("MoveToScene");
        }

        #region DEV
        if (Version_TP.Instance.isDevVersion)
        {
            GameObject debuggerObject = new GameObject("SRDebugger.Init");
            debuggerObject.transform.parent = this.transform;
            debuggerObject.AddComponent<SRDebugger.SRDebuggerInit>();
        }

        #endregion
    }

    IEnumerator MoveToScene()
    {
        // -1 is Unity's never-sleep value, which keeps the screen awake; the 0.1 s wait then
        // delays the lobby load.
        Screen.sleepTimeout = -1;
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("LobbyTestScene");
    }
}
