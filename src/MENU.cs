/*
 * Drives the main menu and passes the player's choices to the game scene through static fields.
 * The flow is a chain of panels: car choice on START_1, where a car whose record threshold the
 * saved best has not reached shows the CLOSED overlay and cannot advance. Colour then moves the
 * flow to START_3, time of day to START_4, and a drive-type button stores PRIVOD and loads scene
 * 3. Awake seeds first-run defaults, then loads the control type, volumes and best distance from
 * PlayerPrefs; the options buttons and sliders write those keys back. CHANGE_LANGUAGE saves the
 * other language and loads that language's menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class MENU : MonoBehaviour {
    public GameObject LOADING_;
    public GameObject CLOSED;
    public Text CLOSED_text;
    public GameObject CAR_1;
    public GameObject CAR_2;
    public GameObject CAR_3;
    public GameObject CAR_4;
    public GameObject CAR_5;
    public Text CAR_text;
    public Text rec_text;
    public GameObject START_1;
    public GameObject START_2;
    public GameObject START_3;
    public GameObject START_4;
    public GameObject OPTIONS;
    public GameObject MAIN_MENU;
    /// <summary>
    /// Drive choice (0, 1 or 2), set by the PRIVOD_ buttons just before scene 3 loads; it is not
    /// read in this class.
    /// </summary>
    public static int PRIVOD;
    /// <summary>
    /// One of the five names set by the time-of-day buttons; GAME's Start turns it into an hour.
    /// </summary>
    public static string WEATHER;
    public static string COLOR;
    public static float SOUND_VOLUME;
    public static float MUSIC_VOLUME;
    public Scrollbar soundSlider;
    public Scrollbar musicSlider;
    /// <summary>
    /// Loaded from PlayerPrefs in Awake and only logged here.
    /// </summary>
    public static int GRAPHICS;
    /// <summary>
    /// Saved best distance, loaded once in Awake; Update compares it with each car's unlock
    /// threshold.
    /// </summary>
    int REC;
    /// <summary>
    /// Selected car from 1 to 5, clamped by NEXT_CAR and PREV_CAR and reset to 1 in every Awake.
    /// </summary>
    public static int CURRENT_CAR;
    public static bool HD_GRAPHICS;
    public Toggle HD;
    int first;
    float ss;

    /// <summary>
    /// 0, 1 or 2, saved under "CONTROL" by the three CONTROL_ buttons.
    /// </summary>
    public static int CONTROL_TYPE;
	// Use this for initialization
	void Awake () {
        CURRENT_CAR = 1;
        first = PlayerPrefs.GetInt("FIRST");
        // GetInt returns 0 for a missing key, so on first launch "FIRST" reads 0. The defaults are
        // written then, and "FIRST" set to 1 keeps them from being rewritten on later launches.
        if(first == 0)
        {
            PlayerPrefs.SetInt("CONTROL", 0);
            PlayerPrefs.SetInt("FIRST", 1);
            PlayerPrefs.SetFloat("SOUNDS",  1);
            PlayerPrefs.SetFloat("MUSICS",  1);

        }
       
        MAIN_MENU.SetActive(true);
        OPTIONS.SetActive(false);
        CONTROL_TYPE = PlayerPrefs.GetInt("CONTROL");
        REC = PlayerPrefs.GetInt("BEST");
        GRAPHICS = PlayerPrefs.GetInt("GRAPHICS");

        Debug.Log(GRAPHICS);
        
      
        SOUND_VOLUME = PlayerPrefs.GetFloat("SOUNDS");
        MUSIC_VOLUME = PlayerPrefs.GetFloat("MUSICS");

        // The sliders start at the saved values, so the options panel shows the current volumes.
        musicSlider.value = PlayerPrefs.GetFloat("MUSICS");
        soundSlider.value = PlayerPrefs.GetFloat("SOUNDS");
        // HD_GRAPHICS is static and not saved, so the HD toggle keeps its state between scene loads
        // but goes back to off when the app restarts.
        if(HD_GRAPHICS)
        {
            HD.isOn = true;
        }
        if(!HD_GRAPHICS)
        {
            HD.isOn = false;
        }
	}
    /// <summary>
    /// Copies the HD toggle's state into the static HD_GRAPHICS, which Awake uses to restore the
    /// toggle on the next menu load.
    /// </summary>
    public void GraphicsS()
    {
        Debug.Log(HD_GRAPHICS);
        if(HD.isOn)
        {
            HD_GRAPHICS = true;
        }
        if (!HD.isOn)
        {
            HD_GRAPHICS = false;
        }
       
    }
	// Update is called once per frame
	void Update () {
        if(CURRENT_CAR == 1)
        {
            CAR_text.text = "Max Speed: 170 Km/h";
            
             
            CLOSED.SetActive(false);
            CAR_1.SetActive(true);
            CAR_2.SetActive(false);
            CAR_3.SetActive(false);
            CAR_4.SetActive(false);
            CAR_5.SetActive(false);

        }
        if (CURRENT_CAR == 2)
        {
            if (REC < 15000)
            {
                CLOSED.SetActive(true);
                CLOSED_text.text = "Need A Have Record: 15000 m";
            }
            else
            {
                CLOSED.SetActive(false);
            }
            CAR_text.text = "Max Speed: 190 Km/h";
            CAR_1.SetActive(false);
            CAR_2.SetActive(true);
            CAR_3.SetActive(false);
            CAR_4.SetActive(false);
            CAR_5.SetActive(false);
        }
        if (CURRENT_CAR == 3)
        {
            if (REC < 20000)
            {
                CLOSED.SetActive(true);
                CLOSED_text.text = "Need A Have Record: 20000 m";
            }
            else
            {
                CLOSED.SetActive(false);
            }
            CAR_text.text = "Max Speed: 220 Km/h"; 
            CAR_1.SetActive(false);
            CAR_2.SetActive(false);
            CAR_3.SetActive(true);
            CAR_4.SetActive(false);
            CAR_5.SetActive(false);
        }
        if (CURRENT_CAR == 4)
        {
            if (REC < 35000)
            {
                CLOSED.SetActive(true);
                CLOSED_text.text = "Need A Have Record: 35000 m";
            }
            else
            {
                CLOSED.SetActive(false);
            }
            CAR_text.text = "Max Speed: 250 Km/h";
          
            CAR_1.SetActive(false);
            CAR_2.SetActive(false);
            CAR_3.SetActive(false);
            CAR_4.SetActive(true);
            CAR_5.SetActive(false);
        }
        if (CURRENT_CAR == 5)
        {
            if (REC < 50000)
            {
                CLOSED.SetActive(true);
                CLOSED_text.text = "Need A Have Record: 50000 m";
            }
            else
            {
                CLOSED.SetActive(false);
            }
            CAR_text.text = "Max Speed: 280 Km/h";
          
            CAR_1.SetActive(false);
            CAR_2.SetActive(false);
            CAR_3.SetActive(false);
            CAR_4.SetActive(false);
            CAR_5.SetActive(true);
        }
        rec_text.text = "RECORD: " + REC + " m";
       
	}
  
    /// <summary>
    /// Sets the global listener volume from musicSlider and saves it under "MUSICS", the key GAME's
    /// Start reads back.
    /// </summary>
    public void MUSIC_CHANGE()
    {
       AudioListener.volume = musicSlider.value;
       PlayerPrefs.SetFloat("MUSICS", musicSlider.value);
       MUSIC_VOLUME = musicSlider.value;
    }

    /// <summary>
    /// Sets the main camera's AudioSource volume from soundSlider and saves it under "SOUNDS"; the
    /// camera needs that component for the first line to work.
    /// </summary>
    public void SOUND_CHANGE()
    {
        Camera.main.GetComponent<AudioSource>().volume = soundSlider.value;
        PlayerPrefs.SetFloat("SOUNDS", soundSlider.value);
        SOUND_VOLUME = soundSlider.value;
    }
    /// <summary>
    /// Stops at 5, and PREV_CAR stops at 1, so CURRENT_CAR stays within the five cars Update and
    /// GAME handle.
    /// </summary>
    public void NEXT_CAR()
    {
        if (CURRENT_CAR < 5)
        {
            CURRENT_CAR += 1;
        }
    }
    public void PREV_CAR()
    {
        if (CURRENT_CAR > 1)
        {
            CURRENT_CAR -= 1;
        }
    }
    /// <summary>
    /// Each CONTROL_ method stores its value both in the static and under "CONTROL", which Awake
    /// reloads on the next menu load.
    /// </summary>
    public void CONTROL_BNUTTONS()
    {
        CONTROL_TYPE = 0;
        PlayerPrefs.SetInt("CONTROL", 0);
    }
    public void CONTROL_RUL()
    {
        CONTROL_TYPE = 1;
        PlayerPrefs.SetInt("CONTROL", 1);
    }
    public void CONTROL_G_SENSOR()
    {
        CONTROL_TYPE = 2;
        PlayerPrefs.SetInt("CONTROL", 2);
    }
    /// <summary>
    /// Last step of the flow: stores the drive choice, hides START_4 and shows LOADING_ before the
    /// synchronous load of scene 3.
    /// </summary>
    public void PRIVOD_PERED()
    {
       
        PRIVOD = 1;
        START_4.SetActive(false);
        LOADING_.SetActive(true);
        Application.LoadLevel(3);
    }
    public void PRIVOD_ZAD()
    {

        PRIVOD = 0;
         START_4.SetActive(false);
        LOADING_.SetActive(true);
        Application.LoadLevel(3);
    }
    public void PRIVOD_ALL()
    {
      
        PRIVOD = 2;
          START_4.SetActive(false);
        LOADING_.SetActive(true);
        Application.LoadLevel(3);
    }
    /// <summary>
    /// Each COLOR_ method stores one of the five names GAME's Start matches, then moves from
    /// START_2 to START_3.
    /// </summary>
    public void COLOR_1()
    {
        COLOR = "RED";
        START_3_IN();
    }
    public void COLOR_2()
    {
        COLOR = "GREEN";
        START_3_IN();
    }
    public void COLOR_3()
    {
        COLOR = "BLACK";
        START_3_IN();
    }
    public void COLOR_4()
    {
        COLOR = "WHITE";
        START_3_IN();
    }
    public void COLOR_5()
    {
        COLOR = "YELLOW";
        START_3_IN();
    }
    /// <summary>
    /// Each time-of-day method stores a name GAME maps to an hour, then moves from START_3 to
    /// START_4.
    /// </summary>
    public void UTRO()
    {
        WEATHER = "UTRO";
        START_4_IN();
    }
    public void DAY()
    {
        WEATHER = "DAY";
        START_4_IN();
    }
    public void VECHER()
    {
        WEATHER = "VECHER";
        START_4_IN();
    }
    public void NIGHT()
    {
        WEATHER = "NIGHT";
        START_4_IN();
    }
    public void REAL()
    {
        WEATHER = "REAL";
        START_4_IN();
    }

    /// <summary>
    /// Each _IN/_OUT pair swaps two neighbouring panels, going forward or back one step.
    /// </summary>
    public void START_4_OUT()
    {
        START_4.SetActive(false);
        START_3.SetActive(true);
    }
    public void START_4_IN()
    {
        START_3.SetActive(false);
        START_4.SetActive(true);
    }
    public void START_3_OUT()
    {
        START_3.SetActive(false);
        START_2.SetActive(true);
    }
    public void START_3_IN()
    {
        START_2.SetActive(false);
        START_3.SetActive(true);
    }
    public void START_2_OUT()
    {
        START_2.SetActive(false);
        START_1.SetActive(true);
    }
    /// <summary>
    /// Advances only while CLOSED is inactive; Update shows CLOSED for a locked car, so a locked
    /// car cannot move on. activeInHierarchy is also false when a parent of CLOSED is inactive.
    /// </summary>
    public void START_2_IN()
    {   if (!CLOSED.activeInHierarchy)
        {
            START_1.SetActive(false);
            START_2.SetActive(true);
        }
        
    }
    public void START_GAME()
    {
        START_1.SetActive(true);
        MAIN_MENU.SetActive(false);
    }
    public void OPTIONS_IN()
    {
        MAIN_MENU.SetActive(false);
        OPTIONS.SetActive(true);
    }
    public void START_1_OUT()
    {

        MAIN_MENU.SetActive(true);
        START_1.SetActive(false);
    }
    public void OPTIONS_OUT()
    {
        MAIN_MENU.SetActive(true);
        OPTIONS.SetActive(false);
    }
    public void QUIT_GAME()
    {
        Application.Quit();
    }
    public void RATE_GAME()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.roadgame2");
    }
    public void OTHERS_GAMES()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
    }

    /// <summary>
    /// Switches lang.LANG between 0 and 1, saves it under "LANG" and loads the matching menu scene
    /// by name; any other value does nothing.
    /// </summary>
    public void CHANGE_LANGUAGE()
    {
        if (lang.LANG == 0)
        {
            PlayerPrefs.SetInt("LANG", 1);
            lang.LANG = 1;
            Application.LoadLevel("MENU_RUS");
        }
        else if(lang.LANG == 1)
        {
            PlayerPrefs.SetInt("LANG",0);
            lang.LANG = 0;
            Application.LoadLevel("MENU");
        }
    }
}
