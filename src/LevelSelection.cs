/*
 * Drives the level select screen. Start hides the selection highlights and clears child 1 of each
 * unlocked level entry. LevelSelected records the one-based choice in Constants.level, and Play
 * loads the game scene.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	string st = "Scene1";
	public GameObject loading;
	public AudioClip buttonSound;
	public AudioSource aud;

	int lastunlock;

	public GameObject[] levels;
	public GameObject[] hover;
	// Use this for initialization
	void Start () 
	{
		loading = GameObject.Find ("LoadingScreen");
		loading.SetActive (false);
		aud = GetComponent<AudioSource>();
		for (int i = 0; i < hover.Length; i++) {
			hover[i].SetActive(false);
		}
		 lastunlock = PlayerPrefs.GetInt(Constants.LastLevelUnLock);
		
		// With 3 stored, entries 0 to 2 lose child 1; the bound on levels.Length keeps a large
		// stored value inside the array.
		for (int i =0; i < lastunlock && i < levels.Length; i++) {
			levels[i].transform.GetChild(1).gameObject.SetActive(false);
		}




	}

	public void LevelSelected(int lvl)
	{
		aud.PlayOneShot(buttonSound);
		Debug.Log(hover.Length);
		for (int i = 0; i < hover.Length; i++) {
			hover[i].SetActive(false);
		}

		// lvl is one-based, so button 1 highlights hover[0].
		hover[lvl-1].SetActive(true);
		st = "Scene1" ;
		Constants.level = lvl;

		Debug.Log(st);

	}
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Play()
	{
		aud.PlayOneShot(buttonSound);
		loading.SetActive (true);
		Application.LoadLevel(st);

	}

	public void Back()
	{
		aud.PlayOneShot(buttonSound);
		Application.LoadLevel("MainMenu");
	}
}
