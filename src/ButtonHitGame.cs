/*
 * Invokes PressEvent when a click both starts and ends on this object's required 2D collider.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class ButtonHitGame : MonoBehaviour {
    public Signal  PressEvent;

    void OnMouseUpAsButton()
    {
        PressEvent.Invoke();
    }
}
