/*
 * Runs a per-level countdown clock shown in the UI Text on the same object. On Start it clears the
 * shared enemy count, then sets the starting minutes, seconds and Constants.numberOfEnemies from
 * Constants.level. Each frame, while Constants.starttime is set, it subtracts the frame time and
 * rolls whole minutes into 59 seconds. It writes the time as text, and at zero it sets
 * Constants.gameOver and calls GameOver on the object named GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeerScript :MonoBehaviour {
    public int min = 0;
    public float sec = 0;
    public GameObject time;
    public GameObject controls;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start() {
        // Cleared first so that a level outside 1 to 15 matches no branch below and leaves zero
        // enemies; min and sec then keep their Inspector values.
        Constants.numberOfEnemies = 0;

        settime();
    }
    void settime() {
        // The log reads the saved levelno preference, but the branches below choose by
        // Constants.level.
        Debug.Log("level no in timer : " + PlayerPrefs.GetInt("levelno"));
        // Only level 1 starts at 5:25, with 3 enemies; level 2 starts at 6:00 and levels 3 to 15
        // at 6:25, so beyond that only the enemy count differs.
        if (Constants.level == 1) {
            min = 5;
            sec = 25;
            Constants.numberOfEnemies = 3;
        }

        ///********LEVEL 2***************/////
        else if (Constants.level == 2) {
            min = 6;
            sec = 0;
            Constants.numberOfEnemies = 4;

        }
        ///********LEVEL 3***************/////
        else if (Constants.level == 3) {
            min = 6;
            sec = 25;

            Constants.numberOfEnemies = 6;

        }
        ///********LEVEL 4***************/////
        else if (Constants.level == 4) {
            min = 6;
            sec = 25;
            Constants.numberOfEnemies = 8;


        }
        ///********LEVEL 5***************/////
        else if (Constants.level == 5) {

            Constants.numberOfEnemies = 9;

            min = 6;
            sec = 25;


        }
        ///********LEVEL 6***************/////
        else if (Constants.level == 6) {
            Constants.numberOfEnemies = 10;
            min = 6;
            sec = 25;

        }
        ///********LEVEL 7***************/////
        else if (Constants.level == 7) {
            Constants.numberOfEnemies = 5;
            min = 6;
            sec = 25;

        }
        ///********LEVEL 8***************/////
        else if (Constants.level == 8) {
            Constants.numberOfEnemies = 10;
            min = 6;
            sec = 25;
            
        }
        ///********LEVEL 9***************/////
        else if (Constants.level == 9) {
            Constants.numberOfEnemies = 9;
            min = 6;
            sec = 25;


        }
        ///********LEVEL 10***************/////
        else if (Constants.level == 10) {
            Constants.numberOfEnemies = 8;
            min = 6;
            sec = 25;

        }
        ///********LEVEL 11***************/////
        else if (Constants.level == 11) {
            Constants.numberOfEnemies = 10;
            min = 6;
            sec = 25;

        }
        ///********LEVEL 12***************/////
        else if (Constants.level == 12) {
            Constants.numberOfEnemies = 9;
            min = 6;
            sec = 25;

        }
        ///********LEVEL 13***************/////
        else if (Constants.level == 13) {
            Constants.numberOfEnemies = 13;
            min = 6;
            sec = 25;
            
        }
        ///********LEVEL 14***************/////
        else if (Constants.level == 14) {
            Constants.numberOfEnemies = 15;
            min = 6;
            sec = 25;
            
        }
        ///********LEVEL 15***************/////
        else if (Constants.level == 15) {
            Constants.numberOfEnemies = 16;
            min = 6;
            sec = 25;
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() {
        if (Constants.starttime) {
            sec = sec - Time.deltaTime;
            // The gameOver flag is set before the call so GameOver runs once, not again on each
            // later frame at zero.
            if (min == 0 && (int)sec == 0 && !Constants.gameOver)
            {
                Constants.gameOver = true;
                GameObject.Find("GameController").GetComponent<GameController>().GameOver();
            }
            // Truncation treats any value under 1 as zero, so min 5 with sec 0.7 becomes min 4
            // with sec 59; once min is 0 there is no rollover.
            if ((int)sec == 0 && (min - 1) >= 0) {
                min = min - 1;
                sec = 59;
            }
            // Seconds below 10 get a leading zero, and minutes always get one, so 4 minutes 7.3
            // seconds shows as 04 : 07.
            if ((int)sec < 10) {
                GetComponent<Text>().text = "0" + min + " : 0" + (int)sec;
            }
            else {
                GetComponent<Text>().text = "0" + min + " : " + (int)sec;
            }
        }

    }
}
