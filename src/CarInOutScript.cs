/*
 * Shows the GameController's car enter/exit button while a Player-tagged collider is inside this
 * trigger, and hides it when that collider leaves.
 */
using UnityEngine;

public class CarInOutScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider  other)    
	{
		if(other.tag == "Player") {

				GameObject.Find("GameController").GetComponent<GameController>().carInOutButton.SetActive(true);



		
		}
	}



	public void OnTriggerExit(Collider  other)    
	{
		
		if(other.tag == "Player") {
				GameObject.Find("GameController").GetComponent<GameController>().carInOutButton.SetActive(false);
		}
	}
}
