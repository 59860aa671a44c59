/*
 * Sets up each play of a level and switches between on-foot and in-car modes. Start hides every
 * level object, police car, camera and enemy, finds the UI by name, and sets the per-level hit
 * points and enemy count. It then starts DialoguesWait, a timed intro that ends by enabling the
 * pieces for Constants.level. CarInOut swaps control sets, cameras and the car's rigidbody pause,
 * and ButtonPressed dispatches menu buttons by name. GameComplete and GameOver show an ad, wait,
 * show their dialog and freeze time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	public GameObject[] enemies;

	public GameObject MinimapCamera;

	public GameObject[] cameras;

	public GameObject[] policeCars;

	//BULLET CROSSHAIR IMAGE
	public GameObject crossHair;

	//PLAYER HEALTH SLIDER
	public GameObject healthSlider;

	public GameObject[] LevelsArray;


	public GameObject carInOutButton;

	public GameObject  CarControls;
	public GameObject PlayerControls;
	public GameObject  FPS;
	public GameObject CarCamera;
	bool carIn=false;

	public GameObject Dialogue1;
	public GameObject Dialogue2;

	public GameObject objectiveDialogue;
	public GameObject objectiveText;


	public AudioClip AlarmSound;

	public GameObject extraCam;

	public GameObject PauseDialogue;

	public GameObject GameOverDialogue;

	public GameObject GameCompleteDialogue;

	/// <summary>
	/// Runs on scaled time: the alarm plays at 3 s, the objective text shows from 5 to 8 s, the
	/// player camera takes over at 9 s, controls appear at 10 s and level objects at 11 s. Pausing
	/// stretches this schedule.
	/// </summary>
	IEnumerator  DialoguesWait()
	{

		// The code before the first yield runs at once inside the StartCoroutine call in Start, so
		// crossHair is found by name and hidden during Start.
		crossHair = GameObject.Find("Crosshair(Clone)");
		crossHair.SetActive(false);

		yield return new WaitForSeconds (3);

		GetComponent<AudioSource>().PlayOneShot(AlarmSound);





		yield return new WaitForSeconds (2);

		objectiveDialogue.SetActive (true);

			//INTERLEVEL OBJECTIVES
		objectiveText.GetComponent<Text> ().text = "Pick Guns From Police Station and go to bank by driving car!";

		yield return new WaitForSeconds (3);


		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().Play();

		objectiveDialogue.SetActive (false);

		// Each CameraFadeTo takes a target opacity and a duration: 0.5 over 1 s here, 0.5 again
		// after the camera swap, then 0 over 1 s.
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(0.5f, 1.0f);

		yield return new WaitForSeconds (1);

		extraCam.SetActive (false);
		FPS.SetActive (true);

		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(0.5f, 0.5f);

		yield return new WaitForSeconds (1);

		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(0f, 1.0f);
			
		PlayerControls.SetActive (true);
		crossHair.SetActive(true);

		// This is read after Start has set the per-level hitPoints, so the slider's value and
		// maximum both start at that level's figure, e.g. 600 on level 2.
		healthSlider.GetComponent<Slider> ().value = FPS.transform.GetComponentInChildren<FPSPlayer> ().hitPoints;
		healthSlider.GetComponent<Slider> ().maxValue = FPS.transform.GetComponentInChildren<FPSPlayer> ().hitPoints;


		// Arrays are indexed by level - 1, so level 3 enables LevelsArray[2]; each array needs at
		// least Constants.level entries.
		LevelsArray[Constants.level-1].SetActive(true);

		yield return new WaitForSeconds (1);
	
		Debug.Log(Constants.level);
		MinimapCamera.SetActive(true);

		policeCars[Constants.level-1].SetActive (true);

		cameras[Constants.level-1].SetActive (true);

		// Levels 12 to 15 enable two fixed enemy groups instead of one, e.g. level 13 enables
		// enemies[1] and enemies[3]. Any other level enables enemies[level - 1].
		if(Constants.level == 12){



			enemies[0].SetActive (true);
			enemies[2].SetActive (true);

		}

		else if(Constants.level == 13){
			
			
			
			enemies[1].SetActive (true);
			enemies[3].SetActive (true);
			
		}

		else if(Constants.level == 14){
			
			
			
			enemies[2].SetActive (true);
			enemies[4].SetActive (true);
			
		}

		else if(Constants.level == 15){
			
			
			
			enemies[2].SetActive (true);
			enemies[5].SetActive (true);
			
		}
		else{
			enemies[Constants.level-1].SetActive (true);
		}

	}



	// Use this for initialization
	void Start () 
	{

		Adds.instance.HideAdmobBannerAd ();

		// Constants are static and survive reloads, so the kill count and the flags below are
		// reset for each play.
		Constants.totalKilled = 0 ;


		// Everything starts hidden. Only the current level's police car and camera come back here;
		// the rest waits for DialoguesWait.
		for (int i = 0; i < LevelsArray.Length; i++) {
			LevelsArray[i].SetActive(false);
		}

		for (int i = 0; i < policeCars.Length; i++) {
			policeCars[i].SetActive(false);
		}

		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].SetActive(false);
		}

		for (int i = 0; i < enemies.Length; i++) {
			enemies[i].SetActive(false);
		}

		policeCars[Constants.level - 1].SetActive(true);
		cameras[Constants.level - 1].SetActive(true);



		// The UI objects are found by name while still active, since GameObject.Find skips
		// inactive objects, and each is hidden right after.
		MinimapCamera = GameObject.Find("MinimapCamera");
		MinimapCamera.SetActive (false);


		healthSlider = GameObject.Find ("HealthSlider");



		FPS = GameObject.Find ("FPS Main 1 Camera");
		FPS.SetActive (false);

		Constants.gameOver = false;
		Constants.gameComplete = false;
		Constants.gamePause = false;
		Constants.carDrive = false;

		PauseDialogue = GameObject.Find ("PauseDialogue");
		GameOverDialogue = GameObject.Find ("GameOverDialogue");

		GameCompleteDialogue = GameObject.Find ("GameCompleteDialogue");

		PauseDialogue.SetActive (false);
		GameOverDialogue.SetActive (false);
		GameCompleteDialogue.SetActive (false);

		extraCam =  GameObject.Find("Temporary Camera");

		objectiveDialogue  = GameObject.Find ("ObjectiveDialogue");
		objectiveText  = GameObject.Find ("ObjectiveDialogueText");
		objectiveDialogue.SetActive (false);

		Dialogue1 = GameObject.Find ("d1");
		Dialogue2 = GameObject.Find ("d2");

		Dialogue1.SetActive (false);
		Dialogue2.SetActive (false);

		carInOutButton = GameObject.Find("CarInOutButton");

		CarCamera = GameObject.Find("Main Camera1");

		CarControls = GameObject.Find ("CarControls");
		PlayerControls = GameObject.Find ("PlayerControls");

		CarControls.SetActive (false);
		CarCamera.SetActive(false);

		carInOutButton.SetActive(false);

		PlayerControls.SetActive (false);

		// The coroutine's first wait is 3 s, so the position and hit points set below are in place
		// long before it reads them.
		StartCoroutine (DialoguesWait ());

		FPS.transform.position = GameObject.Find("PlayerPosition").transform.position;
		// This is the per-level table of starting hit points and enemies to kill, e.g. level 4
		// gives 700 hit points and 8 enemies. A level with no branch keeps the component's
		// existing hitPoints and whatever numberOfEnemies held before.
		if (Constants.level == 1) {
			// Passing true lets GetComponentInChildren reach the FPSPlayer even though FPS was
			// deactivated above.
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 500;
			Constants.numberOfEnemies = 3;  
		} 
		else if (Constants.level == 2) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 600;
			Constants.numberOfEnemies = 5;
		}
		else if (Constants.level == 3) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 600;
			Constants.numberOfEnemies = 6;
		}
		else if (Constants.level == 4) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 700;
			Constants.numberOfEnemies = 8;
		}
		else if (Constants.level == 5) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 700;
			Constants.numberOfEnemies = 9;
		}
		else if (Constants.level == 6) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 800;
			Constants.numberOfEnemies = 10;
		}
		else if (Constants.level == 7) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 500;
			Constants.numberOfEnemies = 5;
		}
		else if (Constants.level == 8) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 800;
			Constants.numberOfEnemies = 10;
		}
		else if (Constants.level == 9) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 900;
			Constants.numberOfEnemies = 9;
		}
		else if (Constants.level == 10) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 900;
			Constants.numberOfEnemies = 8;
		}
		else if (Constants.level == 11) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 1000;
			Constants.numberOfEnemies = 10;
		}
		else if (Constants.level == 12) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 1000;
			Constants.numberOfEnemies = 9;
		}
		else if (Constants.level == 13) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 800;
			Constants.numberOfEnemies = 13;
		}
		else if (Constants.level == 14) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 800;
			Constants.numberOfEnemies = 15;
		}
		else if (Constants.level == 15) {
			GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> (true).hitPoints = 800;
			Constants.numberOfEnemies = 16;
		}
			


	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void CarInOut()
	{

		if (!carIn) {
				
			Constants.carDrive =true;


			carIn = true;
			CarControls.SetActive (true);
			CarCamera.SetActive (true);
			FPS.SetActive (false);
			PlayerControls.SetActive(false);

			crossHair.SetActive(false);

			GameObject.FindWithTag("car").GetComponent<EVP.RigidbodyPause>().pause =false;


			// The vehicle camera uses the car's child 2 as its target and child 3 as its fixed
			// position, so the car's child order matters.
			CarCamera.GetComponent<EVP.VehicleCameraController>().targetFixedPosition = GameObject.FindWithTag("car").transform.GetChild(3);
			CarCamera.GetComponent<EVP.VehicleCameraController>().target = GameObject.FindWithTag("car").transform.GetChild(2);

			iTween.CameraFadeAdd();
			iTween.CameraFadeFrom(0.5f, 1.0f);
		} else {

			Constants.carDrive =false;

			GameObject.FindWithTag("car").GetComponent<EVP.RigidbodyPause>().pause =true;
		
			// The button is hidden on leaving; CarInOutScript shows it again when a Player-tagged
			// collider enters its trigger.
			carInOutButton.SetActive(false);
			carIn = false;
			CarControls.SetActive (false);
			CarCamera.SetActive (false);

			// The object holding InputControl is moved, not the FPS root, and it goes to the
			// PlayerPosition spot.
			FPS.transform.GetComponentInChildren<InputControl>(true).gameObject.transform.position = GameObject.Find("PlayerPosition").transform.position;

			FPS.SetActive (true);
			crossHair.SetActive(true);
			PlayerControls.SetActive(true);

			iTween.CameraFadeAdd();
			iTween.CameraFadeFrom(0.5f, 1.0f);
		}


	}


	/// <summary>
	/// Each branch checks the button's object name, so only buttons named next, Pause, Resume, Home
	/// or Restart do anything.
	/// </summary>
	public void ButtonPressed(Button b)
	{
		if (b.name == "next") {
			Application.LoadLevel("LevelSelection");
			// timeScale is global and survives the load, so it is reset to 1 here.
			Time.timeScale = 1;
		}
		if (b.name == "Pause") {

			Adds.instance.ShowUnityAd();
			PauseDialogue.SetActive(true);
			Time.timeScale = 0;
			Constants.gamePause =true;
		}

		if (b.name == "Resume") {
			PauseDialogue.SetActive(false);
			Time.timeScale = 1;
			Constants.gamePause =false;
		}
		if (b.name == "Home") {
			Adds.instance.ShowAdmobInterstitialAd();
			Application.LoadLevel("MainMenu");
			Time.timeScale = 1;
		}
		if (b.name == "Restart") {
			Application.LoadLevel(Application.loadedLevel);
			Time.timeScale = 1;
		}
	}




	public void GameComplete()
	{
		StartCoroutine (WaitForgameComplete ());
	}


	IEnumerator WaitForgameComplete()
	{
		Adds.instance.ShowAdmobInterstitialAd();
		// This wait runs on scaled time. After it, the unlock record keeps the larger of its
		// stored value and level + 1: finishing level 2 with 4 stored keeps 4, while with 2 stored
		// it rises to 3.
		yield return new WaitForSeconds(2);

		//Levels unLock



		PlayerPrefs.SetInt (Constants.LastLevelUnLock,Mathf.Max(PlayerPrefs.GetInt(Constants.LastLevelUnLock),Constants.level+1));


		GameCompleteDialogue.SetActive(true);

		Constants.gameComplete =true;
		// Freezing time stops the game behind the dialog; the next, Home and Restart buttons
		// restore timeScale to 1.
		Time.timeScale = 0;
	}


	public void GameOver()
	{
		StartCoroutine (WaitForgameOver ());
	}

	IEnumerator WaitForgameOver()
	{
		Adds.instance.ShowChartboost();

		yield return new WaitForSeconds(2);
		GameOverDialogue.SetActive(true);

		// PlayerHealth sets this flag before calling GameOver, which keeps it from calling again
		// during the wait.
		Constants.gameOver =true;
		Time.timeScale = 0;
	}


}
