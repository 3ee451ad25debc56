/*
 * Drives the level-select screen: it enables one button per unlocked level and stores the chosen
 * level number. Other scenes read that number through the static instance, which is assigned in
 * Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public static LevelSelection instance;

	public int CurrentLevel;
	public int UnlockLevel;
	public Button[] levels;
	public GameObject loading;

	// Start is called before the first frame update
	void Start()
	{
		instance = this;
		// The loop is bounded by the button count. For example, levelsUnlocked 3 with 10 buttons
		// enables buttons 0 to 2, and 12 with 10 buttons enables all of them.
		for (int i = 0; i < SingltonClass.Instance.data.levelsUnlocked && i < levels.Length; i++)
		{
			levels[i].interactable = true;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void PlayLevel(int LevelNo)
	{

		// The number is stored even when the level is locked. Only the check below blocks loading.
		CurrentLevel = LevelNo;
		// Level numbers start at 1, so with 3 unlocked, levels 1 to 3 load.
		if (LevelNo <= SingltonClass.Instance.data.levelsUnlocked)
		{
			loading.SetActive(true);
			SceneManager.LoadScene("GamePlay");
		}
	}


	public void Back()
	{
		loading.SetActive(true);
		ConsoliAds.Instance.ShowInterstitial(0);
		SceneManager.LoadScene("VehicleSelection");
	}

}
