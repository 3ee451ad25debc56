/*
 * Shows the result of a finished level and routes the player onward. GamePlay sets the static
 * leveldone or levelfail flag just before loading this scene, and Start shows the matching dialog.
 * leveldone is cleared here right away. levelfail is cleared only by mainmenu or by GamePlay's
 * Awake, so Restart keeps it set and the next run respawns at lastCheckPoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public GameObject LevelcompleteDialouge;
    public GameObject LevelfailedDialouge;
    public GameObject loading;

    public static bool leveldone;
    public static bool levelfail;

    // Start is called before the first frame update
    void Start()
    {
        if (leveldone)
        {
            LevelComplete();
            leveldone = false;
        }

        if (levelfail)
        {
            LevelFailed();
        }

    }
    public void mainmenu()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        levelfail = false;
        GamePlay.lastCheckPoint = 0;
        ConsoliAds.Instance.ShowInterstitial(0);
        SceneManager.LoadScene("MainMenu");
    }
    public void Restart()
    {
        Time.timeScale = 1;
        ConsoliAds.Instance.ShowInterstitial(0);
        SceneManager.LoadScene("GamePlay");
    }

    public void LevelComplete()
    {
        // This raises the unlock count only when the finished level is the highest unlocked one or
        // beyond. For example, finishing level 3 with levelsUnlocked 3 makes it 4, while replaying
        // level 2 leaves it at 3.
        if (LevelSelection.instance.CurrentLevel >= SingltonClass.Instance.data.levelsUnlocked)
        {
            SingltonClass.Instance.data.levelsUnlocked++;
            SaveLoadManager.SaveData(SingltonClass.Instance.data);

            SaveLoadManager.LoadData();
        }

        LevelcompleteDialouge.SetActive(true);

    }

    public void NextLevel()
    {
        // GamePlay reads this value in Awake when the scene loads.
        LevelSelection.instance.CurrentLevel++;
        loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }

    public void LevelFailed()
    {
        LevelfailedDialouge.SetActive(true);
    }
}
