/*
 * Types the current level's mission text into a UI Text one character at a time, then destroys its
 * own object. The coroutine starts from Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MissionTextTyping : MonoBehaviour
{
    public Text txt;
    public string[] story;
    public float timefordestroy;

    void Awake()
    {
        StartCoroutine("PlayText");
    }

    IEnumerator PlayText()
    {

        // This yields once before LevelSelection.instance is read.
        yield return new WaitForSeconds(0);
        // Levels are numbered from 1, so level 1 shows story[0].
        string missionText = story[LevelSelection.instance.CurrentLevel - 1];
        
        foreach (char c in missionText)
        {
            txt.text += c;
            yield return null;
            // Each character waits one frame and then 0.08 seconds, so 10 characters take at least
            // 0.8 seconds.
            yield return new WaitForSeconds(0.08f);
        }

        Invoke("ok", 3f);

    }
    public void ok()
    {
        Destroy(gameObject);
    }
}
