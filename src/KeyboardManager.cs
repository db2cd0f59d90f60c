/*
 * Passes key presses on, sending each pressed key object's name as a string event.
 */
using UnityEngine;

public class KeyboardManager : MonoBehaviour {
	
	public GameObject keys;
	
	public Signal KeyboardEvent = new Signal(typeof(string));
		
	void Start () {
	
	}

	void Update () {
	
	}
	
	[Signal]
    void KeyPressed (GameObject goSender) {
		KeyboardEvent.Invoke(goSender.name);
	}
	
}
