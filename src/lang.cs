using UnityEngine;

/// <summary>
/// First scene: reads the saved language (0 English, 1 Russian) and opens the menu of that
/// language. MENU.CHANGE_LANGUAGE saves the key and GAME.PAUSE_MENU comes back here.
/// </summary>
public class lang : MonoBehaviour {

	public static int LANG;

	void Awake () {
		
		LANG = PlayerPrefs.GetInt("LANG");
		
		if(LANG == 1){
			
			Application.LoadLevel("MENU_RUS");
			
		} else {
			
			Application.LoadLevel("MENU");
			
		}
	}
}
