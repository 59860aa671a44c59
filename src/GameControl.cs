/*
 * Handles the on-screen car buttons and the menu buttons. Each Pressed/Released pair writes the
 * car's EVP input fields and shrinks or restores the touched button. The gear button cycles a
 * counter, and the indicator that is active, not the counter itself, decides what the pedal does.
 * The pause, resume, restart and menu handlers drive Time.timeScale, and the objective dialog
 * closes through a timed coroutine.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour {


	EVP.VehicleStandardInput vehiclecontrols;
	public GameObject gearNeutral;
	public GameObject gearDrive;
	public GameObject gearReverse;
	int gearNo=0;
	public GameObject pauseDialoge;
	public GameObject ObjectiveDialoge;


	// Use this for initialization
	void Start () {
		// The pedal, brake and steering handlers use this reference, so they need a car-tagged
		// object with a VehicleStandardInput at Start.
		if (GameObject.FindGameObjectWithTag ("car")) {
			vehiclecontrols = GameObject.FindGameObjectWithTag ("car").GetComponent<EVP.VehicleStandardInput> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	public void GearPress()
	{	
		Debug.Log ("0");
		// gearNo cycles 0, 1, 2, 3 and back to 0. States 0 and 2 both show the neutral indicator,
		// 1 shows drive and 3 shows reverse.
		if(gearNo ==3){
			gearNo=0;
		}
		else{
			gearNo++;
		}

		Debug.Log ("gearno : "+gearNo);

		if (gearNo ==0) {
			gearNeutral.SetActive (true);
			gearDrive.SetActive (false);
			gearReverse.SetActive (false);
		}
		else if (gearNo ==1) {
			Debug.Log("1");
			gearNeutral.SetActive (false);
			gearDrive.SetActive (true);
			gearReverse.SetActive (false);
		}

		else  if (gearNo ==2) {
			gearNeutral.SetActive (true);
			gearDrive.SetActive (false);
			gearReverse.SetActive (false);
		}

		else  if (gearNo ==3) {
			gearNeutral.SetActive (false);
			gearDrive.SetActive (false);
			gearReverse.SetActive (true);
		}
	}


	public void ButtonReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3(1f,1f,1f);
	}



	public void RaceButtonPressed()
	{
		Debug.Log ("race button clicked");
		// The direction comes from whichever indicator is active; pressing in neutral sets both
		// pedal inputs to zero.
		if(gearDrive.activeSelf)
			vehiclecontrols.forwardInput =1;
		else if(gearReverse.activeSelf){
			vehiclecontrols.forwardInput =0;
			vehiclecontrols.reverseInput =1;
		}
		else 
		{
			vehiclecontrols.forwardInput =0;
			vehiclecontrols.reverseInput =0;
		}

	}


	public void RaceButtonReleased()
	{
		vehiclecontrols.forwardInput =0;
		vehiclecontrols.reverseInput =0;
	}


	public void BreakButtonPressed()
	{
		Debug.Log ("Break button clicked");
		vehiclecontrols.handbrakeInput =1;
	}


	public void BreakButtonReleased()
	{
		Debug.Log ("Break button clicked");
		vehiclecontrols.handbrakeInput =0;
	}

	public void NosButtonPressed()
	{
		Debug.Log ("shiftInput button clicked");
	}

	public void NosButtonReleased()
	{
		Debug.Log ("shiftInput button clicked");
	}

	public void LeftButtonPressed(GameObject obj)
	{
		// Pressed buttons shrink to 0.8 scale, and their Released handler restores a scale of 1.
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		vehiclecontrols.steerInput =-1;
	}

	public void LeftButtonReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3(1f,1f,1f);
		vehiclecontrols.steerInput =0;
	}

	public void RightButtonPressed(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		vehiclecontrols.steerInput =1;
	}
	public void RightButtonReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3(1f,1f,1f);
		vehiclecontrols.steerInput =0;
	}

	public void CameraSwitchPressed(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
	}


	public void CameraSwitchReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3(1f,1f,1f);
	}

	public void PauseButtonClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		// A timeScale of 0 freezes scaled time and physics until Resume sets it back to 1.
		Time.timeScale = 0f;
		pauseDialoge.SetActive (true);
	}

	public void ResumeButtonClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Time.timeScale = 1f;
		pauseDialoge.SetActive (false);
	}

	public void RestartButtonClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Time.timeScale = 1f;
		// timeScale is global and survives the scene load, so it is set back to 1 before loading.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void MainMenuClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Time.timeScale = 1f;
		Application.LoadLevel (0);
	}


	public void NextLevelButtonClicked(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ObjectiveDialogePlayPressed(GameObject obj)
	{
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		StartCoroutine (ObjectiveDialogeDisapear ());

		// Plays the Animation on every child of the dialog's child at index 8, while the coroutine
		// hides the dialog after 1.1 s.
		for (int i = 0; i < ObjectiveDialoge.transform.GetChild(8).transform.childCount; i++) {
			ObjectiveDialoge.transform.GetChild(8).transform.GetChild(i).GetComponent<Animation>().Play();
		}
	}

	IEnumerator ObjectiveDialogeDisapear()
	{
		yield return new WaitForSeconds(1.1f);
		Time.timeScale = 1f;
		// Moves child 8 up to the dialog's parent before deactivating the dialog, so that child
		// and its animations stay active.
		ObjectiveDialoge.transform.GetChild (8).transform.SetParent (ObjectiveDialoge.transform.parent.transform);
		ObjectiveDialoge.SetActive (false);

	}

}
