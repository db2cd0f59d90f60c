using UnityEngine;

/// <summary>
/// The black screen between scenes, kept across scene loads. StartFadeIn darkens it over the
/// time it is given and then loads the next scene; StartFadeOut clears it over fadeDuration.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class TransitionEffect : MonoBehaviour
{
    static TransitionEffect _instance;

    public static TransitionEffect instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (TransitionEffect)FindObjectOfType(typeof(TransitionEffect));
                if (_instance == null)
                    _instance = new GameObject("TransitionEffect").AddComponent<TransitionEffect>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public string nextScene = string.Empty;
    public float fadeDuration = 1f;

    float alpha = 1f, from, to, elapsed, duration;
    bool fading;

    /// <summary>Clears the black screen over fadeDuration.</summary>
    public void StartFadeOut()
    {
        Fade(0, fadeDuration);
    }

    /// <summary>Darkens the screen over time seconds (0: at once), then loads scene.</summary>
    public void StartFadeIn(float time, string scene)
    {
        nextScene = scene;
        Fade(1, time);
    }

    /// <summary>Hides the black screen at once.</summary>
    public void SetVisibleOff()
    {
        fading = false;
        Show(0);
    }

    void Fade(float target, float time)
    {
        from = alpha; to = target; elapsed = 0; duration = time; fading = true;
        Show(alpha);
        if (time <= 0) Update();
    }

    void Update()
    {
        if (!fading) return;
        elapsed += Time.deltaTime;
        Show(duration > 0 ? Mathf.Lerp(from, to, elapsed / duration) : to);
        if (elapsed < duration) return;
        fading = false;
        if (to >= 1 && !string.IsNullOrEmpty(nextScene))
        {
            string scene = nextScene;
            nextScene = string.Empty;
            Application.LoadLevel(scene);
        }
    }

    void Show(float a)
    {
        alpha = a;
        var sr = GetComponent<SpriteRenderer>();
        var c = sr.color; c.a = a;
        sr.color = c;
        sr.enabled = a > 0;
    }
}
