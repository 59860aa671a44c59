/*
 * Seeds the unlock record, opens store pages, and shows an exit popup on the Escape key; the
 * popup's Yes quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public AudioClip buttonSound;
	// Use this for initialization
	 public GameObject exitPopUp;
	void Start ()
	{
		// Seeding with 1 means level select clears child 1 of only the first entry on a first run.
		if (!PlayerPrefs.HasKey (Constants.LastLevelUnLock)) {
			PlayerPrefs.SetInt (Constants.LastLevelUnLock, 1);
		}

		exitPopUp.SetActive (false);

	}

	public void Yes()
	{
			
		Application.Quit ();
	}

	public void No()
	{
			exitPopUp.SetActive (false);
	}
	public void Play ()
	{
		Adds.instance.ShowAdmobInterstitialAd();
		Application.LoadLevel ("LevelSelection");
	}

	public void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}



	public void RateUs()
	{
		Application.OpenURL ("market://details?id=com.examplestudio.BankRobberGrandTheftCity");

	}

	// Update is called once per frame
	void Update ()
	{
		// In Unity, Escape is also reported for the Android back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ShowExitDialogue();
		}

	}

	public void ShowExitDialogue()
	{
		exitPopUp.SetActive (true);
	}
}
