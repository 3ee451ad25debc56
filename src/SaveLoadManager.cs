using UnityEngine;

public class SaveLoadManager
{
	public static void SaveData(PlayerData data)
	{
		PlayerPrefs.SetInt("levelsUnlocked", data.levelsUnlocked);
		PlayerPrefs.SetInt("balance", data.balance);
	}

	// A new player starts with level 1 unlocked and a balance of 0.
	public static void LoadData()
	{
		SingltonClass.Instance.data.levelsUnlocked = PlayerPrefs.GetInt("levelsUnlocked", 1);
		SingltonClass.Instance.data.balance = PlayerPrefs.GetInt("balance");
	}
}
