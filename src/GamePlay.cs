/*
 * Runs a level: it spawns the chosen vehicle, counts down the level timer and reports success or
 * failure. Failure and timeout each show a panel and then, after an Invoke delay, set GameOver's
 * static flags and load the GameOver scene. lastCheckPoint is static, so it lasts across scene
 * loads and chooses the respawn point after a failure.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public GameObject PauseDialouge;
    public Levels[] level;

    public GameObject[] Players;

    public bool startTime;
    public float Leveltime;
    public Text TimeText;
    public Text balanceText;
    public GameObject timePanel;

    public int CurrentLevelPlaying;

    public GameObject car;
    public static GamePlay instance = null;
    public GameObject successPanel;
    public GameObject failurePanel;
    public GameObject timeFinishPanel;

    // check point related
    public GameObject[] carPositions;
    public Text checkPointScore;

    /// <summary>
    /// This holds an index into carPositions and is read only when GameOver.levelfail is set.
    /// mainmenu resets it to 0.
    /// </summary>
    public static int lastCheckPoint = 0;
    public bool lastLevel;

    void Awake()
    {
        instance = this;
        // The array index comes from the vehicle chosen earlier, so Players must hold one entry
        // for each selectable vehicle.
        car = Players[VehicleSelection.instance.PlayerID];

        car.SetActive(true);


        CurrentLevelPlaying = LevelSelection.instance.CurrentLevel;

        if (GameOver.levelfail)
        {
            // This respawns at the checkpoint and consumes the fail flag, so the next load starts
            // from the level's own spawn point.
            car.transform.position = carPositions[lastCheckPoint].transform.position;
            car.transform.rotation = carPositions[lastCheckPoint].transform.rotation;
            GameOver.levelfail = false;
        }
        else
        {
            // Levels are numbered from 1, so level 1 spawns at carPositions[0]. Start, by
            // contrast, uses level[CurrentLevelPlaying] without subtracting 1.
            car.transform.position = carPositions[CurrentLevelPlaying - 1].transform.position;
            car.transform.rotation = carPositions[CurrentLevelPlaying - 1].transform.rotation;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Leveltime = level[CurrentLevelPlaying].Time;
        level[CurrentLevelPlaying].levelData.SetActive(true);
        // The cast truncates, so 12.7 seconds shows as "12".
        TimeText.text = ((int)Leveltime).ToString();
        balanceText.text = SingltonClass.Instance.data.balance.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Once the time drops below zero this check fails, so TimeFinish runs on the crossing
        // frame and the countdown then stops. For example, 0.01 minus a 0.016 delta gives -0.006,
        // and the next frame skips this block.
        if (Leveltime >= 0)
        {
            Leveltime = Leveltime - Time.deltaTime;
            TimeText.text = ((int)Leveltime).ToString();

            if (Leveltime <= 0)
            {
                TimeFinish();
            }
        }
    }

    public void PauseButtonClick()
    {
        // A time scale of 0 makes Time.deltaTime zero, which freezes the countdown in Update. It
        // also holds back pending Invoke calls until Resume sets it back to 1.
        Time.timeScale = 0;
        ConsoliAds.Instance.ShowInterstitial(1);
        PauseDialouge.SetActive(true);
    }
    public void mainmenu()
    {
        Time.timeScale = 1;
        lastCheckPoint = 0;
        ConsoliAds.Instance.ShowInterstitial(0);
        SceneManager.LoadScene("MainMenu");
    }
    public void Resume()
    {
        Time.timeScale = 1;
        PauseDialouge.SetActive(false);
    }
    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("GamePlay");
    }

    public void Levelfailed()
    {
        failurePanel.SetActive(true);
        Invoke("Levelfailed1", 4f);
    }

    public void TimeFinish()
    {
        timeFinishPanel.SetActive(true);
        Invoke("TimeFinish1", 2f);
    }

    public void TimeFinish1()
    {
        GameOver.levelfail = true;
        SceneManager.LoadScene("GameOver");
    }

    /// <summary>
    /// This adds the score to the saved balance each time it is called. The GameOver scene loads
    /// only when lastLevel is true; otherwise play continues after the success panel hides at 3
    /// seconds.
    /// </summary>
    public void LevelComolete(int score)
    {
        successPanel.SetActive(true);

        checkPointScore.text = score.ToString();

        SingltonClass.Instance.data.balance = SingltonClass.Instance.data.balance + score;
        SaveLoadManager.SaveData(SingltonClass.Instance.data);

        SaveLoadManager.LoadData();

        balanceText.text = SingltonClass.Instance.data.balance.ToString();


        Invoke("LevelComolete2", 3f);
        if (lastLevel)
        {
            // This 2 second load fires before the 3 second panel hide.
            Invoke("LevelComolete1", 2f);

        }

    }

    public void Levelfailed1()
    {
        GameOver.levelfail = true;
        SceneManager.LoadScene("GameOver");
    }
    public void LevelComolete1()
    {
        GameOver.leveldone = true;
        SceneManager.LoadScene("GameOver");
    }

    void LevelComolete2()
    {

        successPanel.SetActive(false);
    }
}

/// <summary>
/// Per-level settings indexed by CurrentLevelPlaying. levelData is the root object activated in
/// Start, and Time is the countdown length in seconds.
/// </summary>
[System.Serializable]

public class Levels
{
    public GameObject levelData;
    public float Time;

}
