using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Menu screen's script. It unlocks the second mascot and, once the player has typed a name,
/// starts the scene that was chosen before the name was asked for.
/// </summary>
public class MainMenu : MonoBehaviour
{
    static MainMenu _instance;
    static List<string> dataList;

    public static MainMenu instance
    {
        get
        {
            if (_instance == null)
                _instance = (MainMenu)FindObjectOfType(typeof(MainMenu)) ?? new GameObject("MainMenu").AddComponent<MainMenu>();
            return _instance;
        }
    }

    /// <summary>The level names, in the order of the level pictures under ImagesLevel.</summary>
    public static List<string> DataList
    {
        get
        {
            if (dataList == null)
            {
                dataList = new List<string>();
                foreach (Sprite s in Resources.LoadAll<Sprite>("ImagesLevel"))
                    dataList.Add(s.name);
            }
            return dataList;
        }
    }

    /// <summary>The scene chosen while the name was still missing; started by PlayAfterInputName.</summary>
    public string sceneAfterName;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>Neng Bunga becomes the opponent, now and in later runs.</summary>
    public void UnlockButton()
    {
        EncryptedPlayerPrefs.SetInt("nengneng", 1);
        GameStateManager.NengBunga = true;
    }

    public void PlayAfterInputName()
    {
        if (string.IsNullOrEmpty(sceneAfterName))
            return;
        string scene = sceneAfterName;
        sceneAfterName = null;
        GamePlayManager.LoadScene(scene);
    }
}
