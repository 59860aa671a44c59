using UnityEngine;
using UnityEngine.UI;

public class KillCounter : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rebuilds the "killed/total" text every frame, e.g. "2/5".
		gameObject.GetComponent<Text> ().text = "" + Constants.totalKilled + "/" + Constants.numberOfEnemies;
	}
}
