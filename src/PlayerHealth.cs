/*
 * Mirrors the player's hitPoints on this slider and triggers game over once the value drops to
 * zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameObject.FindGameObjectWithTag("Player") != null) {
			this.GetComponent<Slider>().value = GameObject.Find("GameController").GetComponent<GameController>().FPS.transform.GetComponentInChildren<FPSPlayer> ().hitPoints;
		}

		// The gameOver flag is set at once, so later frames don't call GameOver again during its 2
		// s wait.
		if (this.GetComponent<Slider>().value <= 0 && !(Constants.gameOver)) {
			Constants.gameOver =true;
			GameObject.Find("GameController").GetComponent<GameController>().GameOver();
		}

	
	}
}
