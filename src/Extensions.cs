/*
 * Extension helpers for Unity transforms and textures: single-axis position setters and getters, a
 * child clearer and a full-texture rect.
 */
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Transform.position returns a Vector3 copy, so each setter edits the copy and assigns it
    /// back; changing p alone would not move t.
    /// </summary>
    public static void SetPositionX(this Transform t, float x) { var p = t.position; p.x = x; t.position = p; }
    public static void SetPositionY(this Transform t, float y) { var p = t.position; p.y = y; t.position = p; }
    public static void SetLocalPositionX(this Transform t, float x) { var p = t.localPosition; p.x = x; t.localPosition = p; }
    public static void SetLocalPositionY(this Transform t, float y) { var p = t.localPosition; p.y = y; t.localPosition = p; }
    public static void SetLocalPositionZ(this Transform t, float z) { var p = t.localPosition; p.z = z; t.localPosition = p; }
    public static float GetPositionX(this Transform t) { return t.position.x; }
    public static float GetPositionY(this Transform t) { return t.position.y; }

    /// <summary>Destroys every child of t.</summary>
    public static void DeleteChild(this Transform t)
    {
        // Object.Destroy takes effect at the end of the frame, so the children stay under t until
        // then.
        foreach (Transform child in t)
            Object.Destroy(child.gameObject);
    }

    /// <summary>The whole texture as a rect.</summary>
    public static Rect GetRect(this Texture2D tex) { return new Rect(0, 0, tex.width, tex.height); }
}
