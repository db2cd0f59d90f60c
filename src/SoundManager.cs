using UnityEngine;

/// <summary>
/// The music player, kept across scenes: one AudioSource whose clip is switched per screen.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    static SoundManager _instance;

    public static SoundManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
                if (_instance == null)
                    _instance = new GameObject("SoundManager").AddComponent<SoundManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>Menu music or game music; a clip already playing goes on without restarting.</summary>
    public void ChangeSound(SoundStats stats)
    {
        Play(stats == SoundStats.SoundMenu ? "menu" : "game");
    }

    /// <summary>The game music of a rank: "game" for rank 0, "game1", "game2" ... above it.</summary>
    public void ChangeSoundGame(int rank)
    {
        Play(rank > 0 ? "game" + rank : "game");
    }

    void Play(string clip)
    {
        if (audio.isPlaying && audio.clip != null && audio.clip.name == clip)
            return;
        audio.Stop();
        audio.clip = new AudioClip { name = clip };
        audio.loop = true;
        audio.Play();
    }
}
