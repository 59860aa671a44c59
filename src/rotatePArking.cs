/*
 * When the player first enters this trigger, it shows an objective message in the GameController's
 * dialogue and hides it four seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class rotatePArking : MonoBehaviour {
    bool ok = false;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "Player" && !ok){
            // Turning off the collider and setting ok both stop later entries from showing the
            // message again or starting another timer.
            GetComponent<BoxCollider>().enabled = false;
            ok = true;
            GameObject.Find("GameController").GetComponent<GameController>().objectiveDialogue.SetActive(true);
            GameObject.Find("GameController").GetComponent<GameController>().objectiveText.GetComponent<Text>().text = "Pick Guns as You need and go to Red Position by Driving car to save,Bank from Robbers!";
            StartCoroutine(removeMsg());
        }
	}
    IEnumerator removeMsg()
    {
        // Waits in scaled game time, so the message stays up longer when timeScale is lowered.
        yield return new WaitForSeconds(4);
        GameObject.Find("GameController").GetComponent<GameController>().objectiveDialogue.SetActive(false);
    }
}
