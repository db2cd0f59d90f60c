/*
 * Makes a 2D collider act as a touch button. A touch that begins over it shrinks it to 90% scale,
 * and a touch that ends over it fires PressEvent with this GameObject and scales it back.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(BoxCollider2D))]
public class KeyboardInputHit : MonoBehaviour {
	
	public AudioClip soundClick;
	public static float normMul=0.01f;
	
	public Vector2 fillManualCollisonRect;
	public Signal PressEvent = new Signal(typeof(GameObject));
	public bool isScaleAble = true;
	
	Vector3 initialScale;
	
	float DURATION = 0.1f;
		
	void Awake(){
		initialScale = transform.localScale;
	}
	
	void Update ()
	{			
		CastBlock();
	}
	
	private void CastBlock ()
	{
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);

			RaycastHit2D hit;
			Vector3 touchPosWorld = Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 0));
			hit = Physics2D.Raycast (new Vector2 (touchPosWorld.x, touchPosWorld.y), Vector2.zero);

			// Every active touch is tested, so each finger over the collider triggers its own
			// phases.
			if (collider2D == Physics2D.OverlapPoint (new Vector3 (touchPosWorld.x, touchPosWorld.y))) {
				if (touch.phase == TouchPhase.Ended) {

					PressEvent.Invoke(gameObject);

					if (isScaleAble)
						StartCoroutine (Scale (initialScale * 9 / 10, initialScale));
				}

				if (touch.phase == TouchPhase.Began ){
					if (isScaleAble)
						StartCoroutine (Scale (initialScale, initialScale * 9 / 10));
				}
			}

		}
	}
	
	IEnumerator Scale (Vector3 initialScale, Vector3 targetScale)
	{
		float i = 0;
				
		while (i < 2){
			float fx = Mathf.Lerp (initialScale.x, targetScale.x, i);
			float fy = Mathf.Lerp (initialScale.y, targetScale.y, i);
				
			gameObject.transform.localScale = new Vector3 (fx, fy, gameObject.transform.localScale.z);
				
			yield return null;
				
			// With DURATION at 0.1, i gains 10 per second, so the loop runs about 0.2 s. Lerp
			// clamps any i above 1, so the scale reaches its target after 0.1 s and then holds
			// there.
			i += Time.deltaTime * (1 / DURATION);
				
		}

	}
}
