/*
 * Runs the main menu: it starts the ad service, applies the saved sound setting, keeps the screen
 * awake, and offers play, links, exit and sound toggles. The sound setting is stored as a
 * PlayerPrefs integer, where 0 means on and 1 means off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public string Rateus;
	public string MoreApps;
	public string NextSceneName;
	public GameObject soundOnButton;
	public GameObject soundOffButton;
	public GameObject loading;
	void Awake()
	{

	}
	// Start is called before the first frame update
	void Start()
	{
		ConsoliAds.Instance.initialize(true);
		ConsoliAds.Instance.ShowBanner(0);


		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch starts with sound on.
		if (PlayerPrefs.GetInt("sound") == 0)
		{
			AudioListener.volume = 1;
			soundOffButton.SetActive(false);
			soundOnButton.SetActive(true);
		}
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			AudioListener.volume = 0;
			soundOffButton.SetActive(true);
			soundOnButton.SetActive(false);
		}

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Update is called once per frame
	void Update()
	{

	}
	public void Play()
	{
		loading.SetActive(true);
		ConsoliAds.Instance.ShowInterstitial(0);
		// LoadScene switches scenes only after the current frame, so the save and load below still
		// run first.
		SceneManager.LoadScene(NextSceneName);
		SaveLoadManager.SaveData(SingltonClass.Instance.data);
		SaveLoadManager.LoadData();
	}
	public void RateUs()
	{
		Application.OpenURL(Rateus);
	}
	public void MoreApp()
	{
		Application.OpenURL(MoreApps);
	}
	public void GameExit()
	{
		Application.Quit();
	}

	/// <summary>
	/// SoundOn and SoundOff write the same key Start reads, so the choice carries over to the next
	/// launch.
	/// </summary>
	public void SoundOn()
	{
		AudioListener.volume = 1;
		soundOffButton.SetActive(false);
		soundOnButton.SetActive(true);
		PlayerPrefs.SetInt("sound", 0);
	}
	public void SoundOff()
	{
		AudioListener.volume = 0;
		soundOffButton.SetActive(true);
		soundOnButton.SetActive(false);
		PlayerPrefs.SetInt("sound", 1);
	}
}
