/*
 * Deletes a save slot from the menu. The parent object's name picks one of five slots, and that
 * slot's PlayerPrefs string holds the save key in its fifth semicolon-separated field. The key
 * goes to DataPersistance.RemoveSave, the slot entry is deleted and prefs are saved, then the
 * loading screen toggles.
 */
using UnityEngine;

public class DeleteSaveButton : MonoBehaviour {
	private UISprite _butSprite;
	
	private void Start ()
	{
		// OnHover uses this cached sprite, so Start must run first.
		_butSprite = GetComponentInChildren<UISprite>();
	}
	
	private void Update () {}
	private void OnHover (bool isOver)
	{
		if (isOver)
		{
			_butSprite.spriteName = "button_red";
		}
		else
		{
			_butSprite.spriteName = "button_disabled";
		}
	}
	
	private void OnClick()
	{
		string parent = transform.parent.name;
		if(parent == "LevelBut1"){
			string save = PlayerPrefs.GetString("SaveBut1");
			// For example, a stored "a;b;c;d;slotKey" yields "slotKey" at index 4.
			string saveKey = save.Split(';')[4];
			DataPersistance.RemoveSave(saveKey);
			PlayerPrefs.DeleteKey("SaveBut1");
			PlayerPrefs.Save();
		}
		
		if(parent == "LevelBut2"){
			string save = PlayerPrefs.GetString("SaveBut2");
			string saveKey = save.Split(';')[4];
			DataPersistance.RemoveSave(saveKey);
			PlayerPrefs.DeleteKey("SaveBut2");
			PlayerPrefs.Save();
		}
		
		if(parent == "LevelBut3"){
			string save = PlayerPrefs.GetString("SaveBut3");
			string saveKey = save.Split(';')[4];
			DataPersistance.RemoveSave(saveKey);
			PlayerPrefs.DeleteKey("SaveBut3");
			PlayerPrefs.Save();
		}
		
		if(parent == "LevelBut4"){
			string save = PlayerPrefs.GetString("SaveBut4");
			string saveKey = save.Split(';')[4];
			DataPersistance.RemoveSave(saveKey);
			PlayerPrefs.DeleteKey("SaveBut4");
			PlayerPrefs.Save();
		}
		
		if(parent == "LevelBut5"){
			string save = PlayerPrefs.GetString("SaveBut5");
			string saveKey = save.Split(';')[4];
			DataPersistance.RemoveSave(saveKey);
			PlayerPrefs.DeleteKey("SaveBut5");
			PlayerPrefs.Save();
		}
		
		// This runs even when the parent name matches no slot.
		MainMenuGUI.Instance.ToggleLoadingScreen();
	}
}
