/*
 * Switches between two player rigs, player1 and player2, each with its own camera and controls
 * object. fly hides player1 and shows player2 at player1's position and rotation. Notfly reverses
 * the switch, so control passes on without a jump in position.
 */
using UnityEngine;
using UnityEngine.UI;
public class players : MonoBehaviour
{
	public static players instance;
	public Transform player1;
	public GameObject player1cam;
	public GameObject player1controls;

	public Transform player2;
	public GameObject player2cam;
	public GameObject player2controls;
	void Start()
	{
		instance = this;
	}
	// Update is called once per frame
	void Update()
	{

	}
	public void fly()
	{
		player1.gameObject.SetActive(false);
		player1controls.SetActive(false);
		player1cam.SetActive(false);
		player2cam.SetActive(true);
		player2.gameObject.SetActive(true);
		player2.position = player1.position;
		player2.rotation = player1.rotation;
		player2controls.SetActive(true);




	}
	public void Notfly()
	{
		player2.gameObject.SetActive(false);
		player2controls.SetActive(false);
		player2cam.SetActive(false);
		player1.gameObject.SetActive(true);
		// The pose is copied after player1 is activated and before its controls and camera turn
		// on.
		player1.transform.position= instance.player2.transform.position;
		player1.transform.rotation = instance.player2.transform.rotation;
		player1controls.SetActive(true);
		player1cam.SetActive(true);
	}
	/// <summary>
	/// This moves the player back like Notfly but turns on neither controls object, so after this
	/// call neither set of controls is active.
	/// </summary>
	public void NotFlyOnDead()
	{
		player2.gameObject.SetActive(false);
		player2cam.SetActive(false);
		player1.gameObject.SetActive(true);
		player1.transform.position = instance.player2.transform.position;
		player1.transform.rotation = instance.player2.transform.rotation;

		player1cam.SetActive(true);
	}
}
