/*
 * Plays named sound effects through one persistent helper: instance reuses a helper found in the
 * scene or creates one, and each Make method passes its clip name to a one-shot play on the
 * object's AudioSource.
 */
using UnityEngine;

/// <summary>
/// Plays the game's one-shot sound effects through its own AudioSource, kept across scenes.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundEffectsHelper : MonoBehaviour
{
    static SoundEffectsHelper _instance;

    public static SoundEffectsHelper instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (SoundEffectsHelper)FindObjectOfType(typeof(SoundEffectsHelper));
                if (_instance == null)
                    _instance = new GameObject("SoundEffectsHelper").AddComponent<SoundEffectsHelper>();
                // Runs only when instance is first resolved, so the helper, found or created,
                // survives later scene loads.
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void MakeCorrectSound() { Make("correct"); }
    public void MakeWrongSound() { Make("wrong"); }
    public void MakeWinSound() { Make("win"); }
    public void MakeLoseSound() { Make("lose"); }
    public void MakeGameOverSound() { Make("gameover"); }
    public void MakeGradeSound() { Make("grade"); }
    public void MakeTransSound() { Make("transition"); }
    public void MakeKeyDownSound() { Make("keydown"); }
    public void MakeKeyBackSound() { Make("keyback"); }
    public void MakeKeyEnterSound() { Make("keyenter"); }

    void Make(string clip)
    {
        // PlayOneShot lets effects overlap without replacing the source's assigned clip.
        audio.PlayOneShot(new AudioClip { name = clip });
    }
}
