/*
 * Runs one driving session. At scene start it turns on the chosen car and paints its material,
 * taking both from whichever menu's statics match the loaded scene. It also sets the static HOUR
 * from the chosen time of day and loads the volumes and the best and previous distances from
 * PlayerPrefs. Each LateUpdate measures DISTANCE as the main camera's progress along z past
 * START_POINT, takes a life when other code raises the static COLLISION flag, sets the time scale
 * from SLOW_DOWN and the pause state, and refreshes the HUD texts. When LIVES falls below 1 it
 * saves the run and opens FINAL_WINDOW; the public methods serve the pause and final windows'
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
public class GAME : MonoBehaviour {
    public GameObject SKY;
    public GameObject CAR1;
    public GameObject CAR2;
    public GameObject CAR3;
    public GameObject CAR4;
    public GameObject CAR5;
    public Material CAR1_MAT;
    public Material CAR2_MAT;
    public Material CAR3_MAT;
    public Material CAR4_MAT;
    public Material CAR5_MAT;
    public Text OLD;
    public Text BEST;
    public Text CUR;
    public Text NEW_REC_TEXT;
    public GameObject NEW_RECORD;
    public GameObject FINAL_WINDOW;
    public Image GUI1;
    public Image GUI2;
    public Image GUI3;
    public Image GUI4;
    public Image GUI5;
    public Image GUI6;
    public Image GUI7;
    public Image GUI8;
    public GameObject GUI9;
    public Image GUI10;
    public Image GUI11;
    public Image LIVESS;
    public Transform START_POINT;
    public GameObject PAUSES_WIN;
    public Text txt;
    public Text txt2;
    public Text txt3;
    /// <summary>
    /// Hour of day from 0 up to just under 24, set once in Start and read here only for the clock
    /// label; being static it can be read by class name from other scripts.
    /// </summary>
    public static float HOUR;
    /// <summary>
    /// Seconds left of the after-hit cooldown; while it is above zero the lives icon is tinted, and
    /// no further life is taken until it drops below 0.1.
    /// </summary>
    float collision_timer;
    /// <summary>
    /// Raised to 1 outside this class and cleared here only when a life is taken, so a flag raised
    /// during the cooldown stays set and is charged once collision_timer falls below 0.1.
    /// </summary>
    public static int COLLISION;
    public static bool SLOW_DOWN;
    /// <summary>
    /// Cycles from 0 to 50 seconds of scaled time; during the last 10 of each cycle txt3 shows the
    /// best distance instead of the current one.
    /// </summary>
    float timer_text;
    /// <summary>
    /// Seconds remaining on the NEW_RECORD banner.
    /// </summary>
    float record_time;
    /// <summary>
    /// 0 until this run passes the saved best, then 1 for the rest of the scene; at game over a 1
    /// makes the run be saved as the new best.
    /// </summary>
    float record_show;
    public static float DISTANCE;
    /// <summary>
    /// Loaded once in Start and not updated when the game-over block writes PlayerPrefs, so labels
    /// show the values from the scene's start.
    /// </summary>
    public static  int DISTANCE_BEST;
    public static int DISTANCE_OLD;
    /// <summary>
    /// Starts at 3 in Start and is clamped at 0 when lives are taken.
    /// </summary>
    public static int LIVES;
    /// <summary>
    /// 1 while the pause window is open; it keeps the time-scale step in LateUpdate from
    /// overwriting the 0 that pausing sets.
    /// </summary>
    int PAUSE;
    // Use this for initialization
    void Start()
    {
        // In scene 4 the Russian menu's choices are applied; the MENU block below runs only for the
        // other scenes, so a car and colour left from the English menu don't win over these.
        if (Application.loadedLevel == 4)
        {
            // At most one of the five CURRENT_CAR branches matches; a value outside 1 to 5 leaves
            // each car's active state as the scene had it, and a COLOR other than the five names
            // leaves the material's colour unchanged.
            if (MENU_RUS.CURRENT_CAR == 1)
            {

                if (MENU_RUS.COLOR == "RED")
                {
                    CAR1_MAT.color = Color.red;
                }
                if (MENU_RUS.COLOR == "GREEN")
                {
                    CAR1_MAT.color = Color.green;
                }
                if (MENU_RUS.COLOR == "BLACK")
                {
                    CAR1_MAT.color = Color.black;
                }
                if (MENU_RUS.COLOR == "WHITE")
                {
                    CAR1_MAT.color = Color.white;
                }
                if (MENU_RUS.COLOR == "YELLOW")
                {
                    CAR1_MAT.color = Color.yellow;
                }
                CAR1.SetActive(true);
                CAR2.SetActive(false);
                CAR3.SetActive(false);
                CAR4.SetActive(false);
                CAR5.SetActive(false);

            }
            if (MENU_RUS.CURRENT_CAR == 2)
            {

                if (MENU_RUS.COLOR == "RED")
                {
                    CAR2_MAT.color = Color.red;
                }
                if (MENU_RUS.COLOR == "GREEN")
                {
                    CAR2_MAT.color = Color.green;
                }
                if (MENU_RUS.COLOR == "BLACK")
                {
                    CAR2_MAT.color = Color.black;
                }
                if (MENU_RUS.COLOR == "WHITE")
                {
                    CAR2_MAT.color = Color.white;
                }
                if (MENU_RUS.COLOR == "YELLOW")
                {
                    CAR2_MAT.color = Color.yellow;
                }
                CAR1.SetActive(false);
                CAR2.SetActive(true);
                CAR3.SetActive(false);
                CAR4.SetActive(false);
                CAR5.SetActive(false);
            }
            if (MENU_RUS.CURRENT_CAR == 3)
            {

                if (MENU_RUS.COLOR == "RED")
                {
                    CAR3_MAT.color = Color.red;
                }
                if (MENU_RUS.COLOR == "GREEN")
                {
                    CAR3_MAT.color = Color.green;
                }
                if (MENU_RUS.COLOR == "BLACK")
                {
                    CAR3_MAT.color = Color.black;
                }
                if (MENU_RUS.COLOR == "WHITE")
                {
                    CAR3_MAT.color = Color.white;
                }
                if (MENU_RUS.COLOR == "YELLOW")
                {
                    CAR3_MAT.color = Color.yellow;
                }
                CAR1.SetActive(false);
                CAR2.SetActive(false);
                CAR3.SetActive(true);
                CAR4.SetActive(false);
                CAR5.SetActive(false);
            }
            if (MENU_RUS.CURRENT_CAR == 4)
            {

                if (MENU_RUS.COLOR == "RED")
                {
                    CAR4_MAT.color = Color.red;
                }
                if (MENU_RUS.COLOR == "GREEN")
                {
                    CAR4_MAT.color = Color.green;
                }
                if (MENU_RUS.COLOR == "BLACK")
                {
                    CAR4_MAT.color = Color.black;
                }
                if (MENU_RUS.COLOR == "WHITE")
                {
                    CAR4_MAT.color = Color.white;
                }
                if (MENU_RUS.COLOR == "YELLOW")
                {
                    CAR4_MAT.color = Color.yellow;
                }
                CAR1.SetActive(false);
                CAR2.SetActive(false);
                CAR3.SetActive(false);
                CAR4.SetActive(true);
                CAR5.SetActive(false);
            }
            if (MENU_RUS.CURRENT_CAR == 5)
            {

                if (MENU_RUS.COLOR == "RED")
                {
                    CAR5_MAT.color = Color.red;
                }
                if (MENU_RUS.COLOR == "GREEN")
                {
                    CAR5_MAT.color = Color.green;
                }
                if (MENU_RUS.COLOR == "BLACK")
                {
                    CAR5_MAT.color = Color.black;
                }
                if (MENU_RUS.COLOR == "WHITE")
                {
                    CAR5_MAT.color = Color.white;
                }
                if (MENU_RUS.COLOR == "YELLOW")
                {
                    CAR5_MAT.color = Color.yellow;
                }
                CAR1.SetActive(false);
                CAR2.SetActive(false);
                CAR3.SetActive(false);
                CAR4.SetActive(false);
                CAR5.SetActive(true);
            }
        }
        else
        {
        // Same selection as the branch above but read from MENU, whose Awake resets CURRENT_CAR to
        // 1 on every menu load.
        if (MENU.CURRENT_CAR == 1)
        {

            if (MENU.COLOR == "RED")
            {
                CAR1_MAT.color = Color.red;
            }
            if (MENU.COLOR == "GREEN")
            {
                CAR1_MAT.color = Color.green;
            }
            if (MENU.COLOR == "BLACK")
            {
                CAR1_MAT.color = Color.black;
            }
            if (MENU.COLOR == "WHITE")
            {
                CAR1_MAT.color = Color.white;
            }
            if (MENU.COLOR == "YELLOW")
            {
                CAR1_MAT.color = Color.yellow;
            }
            CAR1.SetActive(true);
            CAR2.SetActive(false);
            CAR3.SetActive(false);
            CAR4.SetActive(false);
            CAR5.SetActive(false);
 
        }
        if (MENU.CURRENT_CAR == 2)
        {

            if (MENU.COLOR == "RED")
            {
                CAR2_MAT.color = Color.red;
            }
            if (MENU.COLOR == "GREEN")
            {
                CAR2_MAT.color = Color.green;
            }
            if (MENU.COLOR == "BLACK")
            {
                CAR2_MAT.color = Color.black;
            }
            if (MENU.COLOR == "WHITE")
            {
                CAR2_MAT.color = Color.white;
            }
            if (MENU.COLOR == "YELLOW")
            {
                CAR2_MAT.color = Color.yellow;
            }
            CAR1.SetActive(false);
            CAR2.SetActive(true);
            CAR3.SetActive(false);
            CAR4.SetActive(false);
            CAR5.SetActive(false);
        }
        if (MENU.CURRENT_CAR == 3)
        {

            if (MENU.COLOR == "RED")
            {
                CAR3_MAT.color = Color.red;
            }
            if (MENU.COLOR == "GREEN")
            {
                CAR3_MAT.color = Color.green;
            }
            if (MENU.COLOR == "BLACK")
            {
                CAR3_MAT.color = Color.black;
            }
            if (MENU.COLOR == "WHITE")
            {
                CAR3_MAT.color = Color.white;
            }
            if (MENU.COLOR == "YELLOW")
            {
                CAR3_MAT.color = Color.yellow;
            }
            CAR1.SetActive(false);
            CAR2.SetActive(false);
            CAR3.SetActive(true);
            CAR4.SetActive(false);
            CAR5.SetActive(false);
        }
        if (MENU.CURRENT_CAR == 4)
        {

            if (MENU.COLOR == "RED")
            {
                CAR4_MAT.color = Color.red;
            }
            if (MENU.COLOR == "GREEN")
            {
                CAR4_MAT.color = Color.green;
            }
            if (MENU.COLOR == "BLACK")
            {
                CAR4_MAT.color = Color.black;
            }
            if (MENU.COLOR == "WHITE")
            {
                CAR4_MAT.color = Color.white;
            }
            if (MENU.COLOR == "YELLOW")
            {
                CAR4_MAT.color = Color.yellow;
            }
            CAR1.SetActive(false);
            CAR2.SetActive(false);
            CAR3.SetActive(false);
            CAR4.SetActive(true);
            CAR5.SetActive(false);
        }
        if (MENU.CURRENT_CAR == 5)
        {

            if (MENU.COLOR == "RED")
            {
                CAR5_MAT.color = Color.red;
            }
            if (MENU.COLOR == "GREEN")
            {
                CAR5_MAT.color = Color.green;
            }
            if (MENU.COLOR == "BLACK")
            {
                CAR5_MAT.color = Color.black;
            }
            if (MENU.COLOR == "WHITE")
            {
                CAR5_MAT.color = Color.white;
            }
            if (MENU.COLOR == "YELLOW")
            {
                CAR5_MAT.color = Color.yellow;
            }
            CAR1.SetActive(false);
            CAR2.SetActive(false);
            CAR3.SetActive(false);
            CAR4.SetActive(false);
            CAR5.SetActive(true);
        }
        }
        // The time of day chosen in the menu that started the run sets the hour; REAL takes the
        // machine's clock, its minutes as a fraction.
        string TIME_OF_DAY = MENU.WEATHER;
        if (Application.loadedLevel == 4)
        {
            TIME_OF_DAY = MENU_RUS.WEATHER;
        }
        // A name matching none of the five leaves HOUR with whatever the static already held,
        // which is 0 before any assignment.
        if (TIME_OF_DAY == "UTRO")
        {
            HOUR = 7;
        }
        if (TIME_OF_DAY == "DAY")
        {
            HOUR = 12;
        }
        if (TIME_OF_DAY == "VECHER")
        {
            HOUR = 19;
        }
        if (TIME_OF_DAY == "NIGHT")
        {
            HOUR = 23;
        }
        if (TIME_OF_DAY == "REAL")
        {
            // Example: at 14:30 this gives 14 + 30 / 60 = 14.5.
            HOUR = System.DateTime.Now.Hour + System.DateTime.Now.Minute / 60f;
        }

        Camera.main.renderingPath = RenderingPath.Forward;
        // Volumes come from the PlayerPrefs keys that MENU writes and defaults to 1 on first run;
        // the main camera must carry an AudioSource, or GetComponent returns null and the
        // next-but-one line throws.
        MENU.MUSIC_VOLUME = PlayerPrefs.GetFloat("SOUNDS");
        MENU.SOUND_VOLUME = PlayerPrefs.GetFloat("MUSICS");
        AudioListener.volume = MENU.SOUND_VOLUME;
        Camera.main.GetComponent<AudioSource>().volume = MENU.MUSIC_VOLUME;
        // Both read as 0 when nothing has been saved yet.
        DISTANCE_BEST = PlayerPrefs.GetInt("BEST");
        DISTANCE_OLD = PlayerPrefs.GetInt("OLD");
        // Statics survive scene loads, so a restart through LoadLevel relies on these resets to
        // begin with a full run.
        SLOW_DOWN = false;
        LIVES = 3;
        DISTANCE = 0;
        // txt2 is the lives counter on the HUD.
        txt2.text = ""+LIVES;
    }
   
    /// <summary>
    /// LateUpdate runs after every Update of the frame, so a COLLISION or SLOW_DOWN change made in
    /// another script's Update is handled in the same frame.
    /// </summary>
    void LateUpdate()
    {
        // Opening FINAL_WINDOW makes this block run once. DISTANCE here still holds the previous
        // frame's value, because it is recomputed further down.
        if (LIVES < 1 & !FINAL_WINDOW.activeInHierarchy)
        { 
            CUR.text = "ТЕКУЩИЙ : " + (int)DISTANCE + " m";
            OLD.text = "ПРОШЛЫЙ : " + DISTANCE_OLD + " m";
            BEST.text = "ЛУЧШИЙ : " + DISTANCE_BEST + " m";
            // The labels above are overwritten with English text when lang.LANG is 0.
            if (lang.LANG == 0)
            {
                CUR.text = "CURRENT : " + (int)DISTANCE + " m";
                OLD.text = "OLD : " + DISTANCE_OLD + " m";
                BEST.text = "BEST : " + DISTANCE_BEST + " m";

            }
            // Example: with a saved best of 1200 and a run ending at 1530, BEST shows 1530 and the
            // "BEST" key is written as 1530.
            if (record_show == 1)
            {
                BEST.text = "ЛУЧШИЙ : " + (int)DISTANCE + " m";
                if (lang.LANG == 0)
                {
                    BEST.text = "BEST : " + (int)DISTANCE + " m";
                
                }


                PlayerPrefs.SetInt("BEST", (int)DISTANCE);
                NEW_REC_TEXT.enabled = true;
            }
            else
            {
                NEW_REC_TEXT.enabled = false;
            }
            // Each run is written as "OLD", so the next scene start shows it as the previous
            // distance.
            PlayerPrefs.SetInt("OLD", (int)DISTANCE);
            FINAL_WINDOW.SetActive(true);
            // The same HUD elements are hidden here and on pause, and PAUSE_RESUME shows them
            // again.
            GUI1.enabled = false;
            GUI2.enabled = false;
            GUI3.enabled = false;
            GUI4.enabled = false;
            GUI5.enabled = false;
            GUI6.enabled = false;
            GUI7.enabled = false;
            GUI8.enabled = false;
            GUI9.SetActive(false);
            GUI10.enabled = false;
            GUI11.enabled = false;
            txt.enabled = false;
            txt2.enabled = false;
            txt3.enabled = false;
        }

        // The countdown uses scaled time: at a time scale of 0.3 the 5-second banner stays for
        // about 16.7 real seconds, and while paused it does not count down.
        if (record_time > 0)
        {
            record_time -= Time.deltaTime;
            NEW_RECORD.SetActive(true);
        }
        else
        {
            NEW_RECORD.SetActive(false);
        }

        // record_show makes this trigger once per scene. With no saved best (0), it fires as soon
        // as DISTANCE passes 1 m.
        if(DISTANCE > 1 & DISTANCE > DISTANCE_BEST & record_show == 0)
        {
            record_show = 1;
            record_time = 5;
        }
        // Holding Escape repeats these assignments each frame. A time scale of 0 freezes every
        // deltaTime-driven timer here: the banner, the cooldown and the text cycle.
        if (Input.GetKey(KeyCode.Escape) & !FINAL_WINDOW.activeInHierarchy)
        {
            GUI1.enabled = false;
            GUI2.enabled = false;
            GUI3.enabled = false;
            GUI4.enabled = false;
            GUI5.enabled = false;
            GUI6.enabled = false;
            GUI7.enabled = false;
            GUI8.enabled = false;
            GUI9.SetActive(false);
            GUI10.enabled = false;
            GUI11.enabled = false;
            txt.enabled = false;
            txt2.enabled = false;
            txt3.enabled = false;
            PAUSES_WIN.SetActive(true);
            PAUSE = 1;
            Time.timeScale = 0;
        }
        timer_text += Time.deltaTime;
        // Example: at 45 s txt3 shows the best distance; at 50.02 s the timer resets to 0 and the
        // current distance returns.
        if(timer_text > 50)
        {
            timer_text = 0;
        }
        if(timer_text > 40)
        {
            txt3.text = "Best: " + DISTANCE_BEST + " m";
        }
        else
        {
            txt3.text = (int)DISTANCE + " m";
        }

        // Example: camera z 1530.7 with START_POINT z 30 gives 1500.7, shown as "1500 m" after the
        // int cast.
        DISTANCE = (Camera.main.transform.position.z - START_POINT.transform.position.z);
        if(collision_timer > 0)
        {
            LIVESS.color = new Color(255, 0, 0);
            collision_timer -= Time.deltaTime;
        }
        else
        {
            LIVESS.color = new Color(255, 255, 255);
        }
        // When the last life goes from 1 to 0 here, the game-over check at the top of the next
        // LateUpdate sees LIVES < 1 and opens FINAL_WINDOW.
        if (COLLISION == 1 & collision_timer < 0.1f)
        { 
            COLLISION = 0;
            LIVES -= 1;
            collision_timer = 2;
            if(LIVES < 0)
            {
                LIVES = 0;
            }
            txt2.text = "" + LIVES;
        }
        // While not paused, SLOW_DOWN keeps the time scale at 0.3 and otherwise it goes back to 1;
        // during pause it stays 0.
        if (SLOW_DOWN & PAUSE == 0)
        {
            Time.timeScale = 0.3f;
        }
        else if(PAUSE == 0)
        {
            Time.timeScale = 1;
        }
        // The clock label refreshes every 90 frames to avoid building a string each frame. It reads
        // as a 12-hour clock: 0 shows "12 AM", 12 shows "12 PM" and 15 shows "3 PM".
        if (Time.frameCount % 90 == 0 )
        {
            int HOUR_12 = (int)HOUR % 12;
            if(HOUR_12 == 0)
            {
                HOUR_12 = 12;
            }
            // The AM/PM choice uses the fractional HOUR, so 11.9 gives "11 AM" and 12.0 gives "12
            // PM".
            if(HOUR < 12)
            {
                txt.text = "" + HOUR_12 + " AM"; 
            }
            else
            {
                txt.text = "" + HOUR_12 + " PM";
            }
        }
    }
    /// <summary>
    /// Restores the HUD that the pause hid. It leaves Time.timeScale alone; the next LateUpdate
    /// sets it back to 1, or to 0.3 under SLOW_DOWN, because PAUSE is now 0.
    /// </summary>
    public void PAUSE_RESUME()
    {
        GUI1.enabled = true;
        GUI2.enabled = true;
        GUI3.enabled = true;
        GUI4.enabled = true;
        GUI5.enabled = true;
        GUI6.enabled = true;
        GUI7.enabled = true;
        GUI8.enabled = true;
        GUI9.SetActive(true);
        GUI10.enabled = true;
        GUI11.enabled = true;
        txt.enabled = true;
        txt2.enabled = true;
        txt3.enabled = true;
        PAUSE = 0;
        PAUSES_WIN.SetActive(false);

    }
    public void PAUSE_MENU()
    {
        Application.LoadLevel(0);
    }
    public void PAUSE_QUIT()
    {
        Application.Quit();
    }
    /// <summary>
    /// Shows an interstitial ad through the ad class, then reloads the game scene for the current
    /// language: 1 loads scene 4 and 0 loads scene 3. Any other value reloads nothing, and Start
    /// resets the run.
    /// </summary>
    public void PAUSE_RESTART()
    {
        AdmobVNTIS_Interstitial._showInterstitialImmediately();
        if (lang.LANG == 1)
        {

            Application.LoadLevel(4);
        }
        if (lang.LANG == 0)
        {
            Application.LoadLevel(3);
        }
    }
    /// <summary>
    /// Opens the game's store page.
    /// </summary>
    public void RATE_GAME()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.roadgame");
    }
}
