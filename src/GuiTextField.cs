/*
 * Edits a player name shown in a child TextMesh called "text", and loads and saves it under an
 * encrypted preference key. Tapping the object or calling CallTextField opens the on-screen
 * keyboard and tweens the field to toPos. While the keyboard is open, Update copies its text into
 * the field each frame. Once the keyboard closes, Update tweens the field back to where it
 * started, stores the name and hands control to the main menu.
 */
using UnityEngine;

public class GuiTextField : MonoBehaviour {

	public string text = "name?";
	TextMesh textField;
	string stringToEdit;
	
	bool isOnInput;
	Vector2 defPos;
	public Vector2 toPos;

	TouchScreenKeyboard keyboard;
	bool isShowing;

	void Start () {
		if (EncryptedPlayerPrefs.HasKey("namethunder")){
			text = EncryptedPlayerPrefs.GetString("namethunder");
		}

		// Stored so the field can tween back here after input ends.
		defPos = transform.position;
		
		textField = transform.Find("text").GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (keyboard != null){
			if (keyboard.done) {
				text = keyboard.text;
			}
			if (keyboard.active) {
				text = keyboard.text;
				isShowing = true;
			}			
			else if (isShowing){
				// This branch runs once per keyboard session, only after the keyboard was seen
				// active and has now closed.
				isShowing = false;
				AnimateManager animator = GetComponent<AnimateManager>();
				animator.animasiControls[0].animateValue.x = defPos.x;
				animator.animasiControls[0].animateValue.y = defPos.y;
				
				animator.PlayTweens();
				
				EncryptedPlayerPrefs.SetString("namethunder",text);
				GamePlayManager.RunningSecond = true;
				keyboard = null;
				isOnInput = false;
				TouchScreenKeyboard.hideInput = true;
				
				MainMenu.instance.PlayAfterInputName();
			}
		}
		
		// Check if any input is being made and pass it to the string.
		if(Input.inputString != string.Empty) {
			Debug.Log("dey :"+Input.inputString);
		}
		
		// Hardware key input is added to the name only while an input session is open.
		if(isOnInput && Input.inputString != string.Empty) {
			Debug.Log("jey :"+Input.inputString);
			text += Input.inputString;
		}
		// Each frame, names longer than 14 characters are cut to their first 13.
		if (text.Length > 14){
			text = text.Substring(0,13);
		}
		// put the text to the correct textfield.
		textField.text = text;
	}
	
	void OnGUI () {
		
	}

	void OnMouseDown(){
		if (!TouchScreenKeyboard.visible){
			keyboard = TouchScreenKeyboard.Open(text);
			
			AnimateManager animator = GetComponent<AnimateManager>();
			
			animator.animasiControls[0].animateValue.x = toPos.x;
			animator.animasiControls[0].animateValue.y = toPos.y;
			animator.PlayTweens();
			
			isOnInput = true;
		}
		
	}
	
	public void CallTextField(){
		if (!TouchScreenKeyboard.visible){
			keyboard = TouchScreenKeyboard.Open(text);
			
			AnimateManager animator = GetComponent<AnimateManager>();
			
			animator.animasiControls[0].animateValue.x = toPos.x;
			animator.animasiControls[0].animateValue.y = toPos.y;
			animator.PlayTweens();
			
			isOnInput = true;
		}
		
		GamePlayManager.RunningSecond = true;
	}
}
