// The game's mode enums. Their names are part of saved keys ("HighScore-" + mode + extension): keep them exact.
public enum ModeGame { ModeRegular, PlayerVSSelf, ModeVSEnemy, ModeVSOnline }
public enum ExtensionMode { PlayerCasual, PlayerCombo, PlayerSuddenDeath, PlayerTimer }
public enum TurnOnline { Player, Enemy, Wait }
public enum SoundStats { SoundMenu, SoundGame }
public enum GameName { }

public static class ApplicationData
{
    public static int currentLevel;
}
