using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour
{
	public static VehicleSelection instance;

	// Indexes GamePlay.Players, so it is 0-based.
	public int PlayerID;

	// Start is called before the first frame update
	void Start()
	{
		instance = this;
	}

	public void SelectVehicle(int VehicleNo)
	{
		PlayerID = VehicleNo;
		SceneManager.LoadScene("LevelSelection");
	}
}
