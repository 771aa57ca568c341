/*
 * Runs the menu scene: Awake loads saved settings from PlayerPrefs, Update redraws the chosen car,
 * its lock state and the record every frame, and button handlers switch panels and store choices.
 * A race starts by walking START_1 (car, blocked while CLOSED shows), START_2 (COLOR), START_3
 * (WEATHER) and START_4 (PRIVOD), after which scene index 4 loads behind LOADING_. Choices live in
 * public static fields, which keep their values after the scene changes, and control type and
 * volumes are also written to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MENU_RUS : MonoBehaviour
{
	public GameObject LOADING_;
	public GameObject CLOSED;
	public Text CLOSED_text;
	public GameObject    CAR_1;
	public GameObject    CAR_2;
	public GameObject    CAR_3;
	public GameObject    CAR_4;
	public GameObject    CAR_5;
	public Text CAR_text;

	public Text rec_text;

	public GameObject START_1;
	public GameObject START_2;
	public GameObject START_3;
	public GameObject START_4;

	public GameObject OPTIONS;
	public GameObject MAIN_MENU;
	public Scrollbar soundSlider;
	public Scrollbar musicSlider;

	/// <summary>
	/// Set to 1, 0 or 2 by PRIVOD_PERED, PRIVOD_ZAD and PRIVOD_ALL; WEATHER and COLOR stay null
	/// until their buttons are pressed.
	/// </summary>
	public static int PRIVOD;
	public static string WEATHER;
	public static string COLOR;

	public static float SOUND_VOLUME;
	public static float MUSIC_VOLUME;

	public static int    GRAPHICS;
	/// <summary>
	/// Kept in 1..5 by NEXT_CAR and PREV_CAR, which clamp at those ends.
	/// </summary>
	public static int CURRENT_CAR;

	public static bool HD_GRAPHICS;

	public static int CONTROL_TYPE;

	int REC;
	int first;
	float ss;

	public Toggle HD;


	void Awake()
	{
		// Reset on every menu load, so the first car shown is car 1, which has no record
		// threshold.
		CURRENT_CAR=1;
		first = PlayerPrefs.GetInt ("FIRST");
		// GetInt returns 0 for a missing key, so this runs only until FIRST has been saved; it
		// seeds CONTROL and full volumes so the GetFloat reads below don't get the 0 default on a
		// new install.
		if (first==0) {
			PlayerPrefs.SetInt ("CONTROL", 0);
			PlayerPrefs.SetInt ("FIRST", 1);
			PlayerPrefs.SetFloat ("SOUNDS",1f);
			PlayerPrefs.SetFloat ("MUSICS", 1f);
		}
		MAIN_MENU.SetActive (true);
		OPTIONS.SetActive (false);
		CONTROL_TYPE = PlayerPrefs.GetInt ("CONTROL");
		REC = PlayerPrefs.GetInt ("BEST");
		GRAPHICS = PlayerPrefs.GetInt ("GRAPHICS");
		// GRAPHICS is read from prefs but the HD toggle below follows the static HD_GRAPHICS, which
		// is never loaded from prefs.
		print (GRAPHICS);
		SOUND_VOLUME =PlayerPrefs.GetFloat ("SOUNDS");
		MUSIC_VOLUME = PlayerPrefs.GetFloat ("MUSICS");
		musicSlider.value = PlayerPrefs.GetFloat ("MUSICS");
		soundSlider.value = PlayerPrefs.GetFloat ("SOUNDS");

		// HD_GRAPHICS keeps its value across scene loads, so the toggle shows the last choice made
		// in this session.
		if (HD_GRAPHICS == true) {
			HD.isOn = true;
		}
		if (HD_GRAPHICS == false) {
			HD.isOn = false;
		}

	}
	/// <summary>
	/// Copies the HD toggle into HD_GRAPHICS, printing the old value first; nothing is saved to
	/// PlayerPrefs here.
	/// </summary>
	public void GraphicsS()
	{	print (HD_GRAPHICS);
		if (HD.isOn == true) {
			HD_GRAPHICS = true;
		}
		if (HD.isOn == false) {
			HD_GRAPHICS = false;
		}
	}
	/// <summary>
	/// Redraws the car panel from CURRENT_CAR: one CAR_ object is active, CAR_text gets that car's
	/// top speed, and CLOSED shows while REC is below the unlock record (car 2 15000, car 3 20000,
	/// car 4 35000, car 5 50000, car 1 none). For example REC 18000 leaves car 2 open but car 3
	/// closed.
	/// </summary>
	void Update()
	{
		if (CURRENT_CAR == 1) {
			CAR_text.text = "Максимальная скорость: 170 Км/час";
			CLOSED.SetActive (false);
			CAR_1.SetActive (true);
			CAR_2.SetActive (false);
			CAR_3.SetActive (false);
			CAR_4.SetActive (false);
			CAR_5.SetActive (false);
		} if (CURRENT_CAR == 2) {
			
			// START_2_IN reads CLOSED's state, so these checks are what block starting with a
			// locked car.
			if (REC < 15000) {
				
				CLOSED.SetActive (true);
				CLOSED_text.text = "Необходимо набрать рекорд: 15000 m";
			} else {
				CLOSED.SetActive (false);
			}
			CAR_text.text = "Максимальная скорость: 190 Км/час";

			CAR_1.SetActive (false);
			CAR_2.SetActive (true);
			CAR_3.SetActive (false);
			CAR_4.SetActive (false);
			CAR_5.SetActive (false);
		} if (CURRENT_CAR == 3) {
			
			if (REC < 20000) {
				
				CLOSED.SetActive (true);
				CLOSED_text.text = "Необходимо набрать рекорд: 20000 m";
			} else {
				CLOSED.SetActive (false);
			}
			CAR_text.text = "Максимальная скорость: 220 Км/час";

			CAR_1.SetActive (false);
			CAR_2.SetActive (false);
			CAR_3.SetActive (true);
			CAR_4.SetActive (false);
			CAR_5.SetActive (false);
		} if (CURRENT_CAR == 4) {
			
			if (REC < 35000) {
				
				CLOSED.SetActive (true);
				CLOSED_text.text = "Необходимо набрать рекорд: 35000 m";
			} else {
				CLOSED.SetActive (false);
			}
			CAR_text.text = "Максимальная скорость: 250 Км/час";

			CAR_1.SetActive (false);
			CAR_2.SetActive (false);
			CAR_3.SetActive (false);
			CAR_4.SetActive (true);
			CAR_5.SetActive (false);
		} if (CURRENT_CAR == 5) {
			
			if (REC < 50000) {
				
				CLOSED.SetActive (true);
				CLOSED_text.text = "Необходимо набрать рекорд: 50000 m";

			} else {
				CLOSED.SetActive (false);
			}
			CAR_text.text = "Максимальная скорость: 280 Км/час";

			CAR_1.SetActive (false);
			CAR_2.SetActive (false);
			CAR_3.SetActive (false);
			CAR_4.SetActive (false);
			CAR_5.SetActive (true);
		}

		rec_text.text = "РЕКОРД: "+REC+" m";
	}
	/// <summary>
	/// AudioListener.volume is the global volume that scales every audio source; the value is also
	/// saved under MUSICS.
	/// </summary>
	public void MUSIC_CHANGE()

	{
		AudioListener.volume = musicSlider.value;
		PlayerPrefs.SetFloat ("MUSICS", musicSlider.value);
		MUSIC_VOLUME = musicSlider.value;
	}
	/// <summary>
	/// Only the AudioSource on the main camera's object changes; Camera.main must exist and carry
	/// one or this call throws.
	/// </summary>
	public void SOUND_CHANGE()
	{	
		Camera.main.GetComponent<AudioSource> ().volume = soundSlider.value;
		PlayerPrefs.SetFloat ("SOUNDS", soundSlider.value);
		SOUND_VOLUME = soundSlider.value;
	}


	public void NEXT_CAR(){

		if (CURRENT_CAR <5) {
				CURRENT_CAR++;
		}
	}
	public void PREV_CAR(){
		
		if (CURRENT_CAR >1) {
				CURRENT_CAR--;
		}
	}
	public void CONTROL_BNUTTONS()
	{
		// Each control handler stores its code, 0, 1 or 2, in both the static and the CONTROL
		// pref, so the choice survives a restart.
		CONTROL_TYPE = 0;
		PlayerPrefs.SetInt ("CONTROL", 0);
	}
	public void CONTROL_RUL()
	{
		CONTROL_TYPE = 1;
		PlayerPrefs.SetInt ("CONTROL", 1);
	}
	public void CONTROL_G_SENSOR()
	{
		CONTROL_TYPE = 2;
		PlayerPrefs.SetInt ("CONTROL", 2);
	}

	//Privodi and Colors and Weather
	public void PRIVOD_PERED()
	{
		// Last step of the start flow; the three handlers differ only in PRIVOD being 1, 0 or 2,
		// and each shows LOADING_ before loading the scene at build index 4.
		PRIVOD=1;
		START_4.SetActive(false);
		LOADING_.SetActive(true);
		Application.LoadLevel (4);
	}
	public void PRIVOD_ZAD()
	{
		PRIVOD=0;
		START_4.SetActive(false);
		LOADING_.SetActive(true);
		Application.LoadLevel (4);
	}
	public void PRIVOD_ALL()
	{
		PRIVOD=2;
		START_4.SetActive(false);
		LOADING_.SetActive(true);
		Application.LoadLevel (4);
	}
	public void COLOR_1(){
		// Each COLOR_ handler stores its name and moves forward from START_2 to START_3.
		COLOR = "RED";
		START_3_IN ();
	}
	public void COLOR_2(){
		COLOR = "GREEN";
		START_3_IN ();
	}
	public void COLOR_3(){
		COLOR = "BLACK";
		START_3_IN ();
	}
	public void COLOR_4(){
		COLOR = "WHITE";
		START_3_IN ();
	}
	public void COLOR_5(){
		COLOR = "YELLOW";
		START_3_IN ();
	}
	public void UTRO(){
		// Each weather handler stores its name and moves forward from START_3 to START_4.
		WEATHER = "UTRO";
		START_4_IN ();
	}
	public void DAY(){
		WEATHER = "DAY";
		START_4_IN ();
	}
	public void VECHER(){
		WEATHER = "VECHER";
		START_4_IN ();
	}
	public void NIGHT(){
		WEATHER = "NIGHT";
		START_4_IN ();
	}
	public void REAL(){
		WEATHER = "REAL";
		START_4_IN ();
	}




	//Menues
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
	public void START_2_IN()
	{
		// Advances only while CLOSED is hidden, which Update keeps in step with the selected car's
		// unlock state.
		if (!CLOSED.activeInHierarchy)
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

	//Quit_rat_others
	public void QUIT_GAME()
	{
		Application.Quit ();
	}
	public void RATE_GAME()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racegame");
	}
	public void OTHERS_GAMES()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");
	}
	public void CHANGE_LANGUAGE() 
	{
		// Flips lang.LANG between 0 and 1, saves it as LANG and loads the matching menu scene; the
		// return after the first branch keeps the second if from seeing the new value 1 and
		// flipping it back. Any other value changes nothing.
		if (lang.LANG==0) {
			PlayerPrefs.SetInt ("LANG", 1);
			lang.LANG=1;
			Application.LoadLevel ("MENU_RUS");
			return;
		}
		if (lang.LANG==1) {
			PlayerPrefs.SetInt("LANG",0);
			lang.LANG=0;
			Application.LoadLevel ("MENU");
			return;
		}
	}
};
