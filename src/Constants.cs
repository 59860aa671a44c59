/*
 * Holds static flags and counters that the scripts share. Because they are static they outlive
 * scene loads, so GameController.Start resets the game-state flags for each play.
 */
using UnityEngine;

public class Constants : MonoBehaviour 
{
	public static bool starttime = true;
	public static string LastLevelUnLock ="LastUnLockLevel";


	public static bool carDrive =false;
	public static bool gamePause=false;

	public static bool gameOver=false;
	public static bool gameComplete=false;

	public static bool gunzoom = false;

	/// <summary>
	/// The level number is one-based, and callers index their arrays with level - 1.
	/// </summary>
	public static int level=1;
	public static int numberOfEnemies;
	public static int totalKilled ;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
