/*
 * Serializable data holders: tutorial name, text and animation per GameName, and per-game
 * difficulty data whose levels are each a list of floats.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameData
{
    public GameName idGame;
    public string gameName;

    [Multiline]
    public string contentTutorial;

    public GameObject tutorAnim;
}

[System.Serializable]
public class DifficultyData
{
    public GameName idGame;
    [Multiline]
    public string description;
    public List<DataLevel> levels;
}

[System.Serializable]
public class DataLevel
{
    public List<float> data;
}
