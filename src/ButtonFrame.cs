/*
 * Shows spriteActive on this object's SpriteRenderer while the pointer is pressed on it, and
 * spriteDefault again on release.
 */
using UnityEngine;

public class ButtonFrame : MonoBehaviour {
	public Sprite spriteDefault;
	public Sprite spriteActive;

	void OnMouseDown()
	{
		gameObject.GetComponent<SpriteRenderer> ().sprite = spriteActive;
	}
	void OnMouseUp()
	{
		gameObject.GetComponent<SpriteRenderer> ().sprite = spriteDefault;
	}
}
