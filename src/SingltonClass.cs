public class SingltonClass
{
	public static SingltonClass instance;

	public PlayerData data = new PlayerData();

	// Made on first use, which loads the saved progress.
	public static SingltonClass Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SingltonClass();
				SaveLoadManager.LoadData();
			}
			return instance;
		}
	}
}

[System.Serializable]

public class PlayerData
{
	public int levelsUnlocked;
	public int balance;
}
