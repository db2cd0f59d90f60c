// Scene Puzzle: the sliding-picture round (Game9Puzzle) with its grid (Pic9Puzzle on parentPic),
// preview, counters, win text and win panel, the buttons wired to Game9Puzzle's Signals and the
// swipes. `scene Puzzle [level] [dimension]` does what the level menu would: it picks the level
// picture and cuts it into tiles as Game9Puzzle.NextButtonClick does; a reload (Restart, Next)
// keeps what was chosen.
using UnityEngine;

public static partial class Scenes
{
    static void Scene_Puzzle()
    {
        if (Host.SceneArgs.Length > 0 || GameStateManager.CurrentSpriteArr == null)
        {
            var a = Host.SceneArgs;
            CutLevel(a.Length > 0 ? int.Parse(a[0]) : 0, a.Length > 1 ? int.Parse(a[1]) : 3);
            Host.SceneArgs = new string[0];
        }
        Manager(GamePlayManager.GameStatus.Play);
        LeaderBoardObject();
        var game = B.Obj("Game9Puzzle").AddComponent<Game9Puzzle>();
        game.parentPic = B.Obj("parentPic");
        var pic = game.parentPic.AddComponent<Pic9Puzzle>();
        pic.previewSprite = B.Pic("previewSprite").gameObject;
        pic.shadowGrid = B.Blank("shadow");
        game.winText = B.Text("winText", null, "", 0, 5).gameObject;
        game.winText.AddComponent<AnimateManager>().animasiControls.Add(new AnimasiControl { type = AnimasiControl.AnimateType.Scale, animateValue = Vector3.one * 1.5f, duration = 0.5f });
        game.starParticle = B.Obj("starParticle");
        game.starParticle.AddComponent<ParticleSystem>();
        game.blackPanel = B.Pic("blackPanel", null, "black_panel").gameObject;
        game.moveMesh = B.Text("moveMesh", null, "", -3, 6);
        game.recordMesh = B.Text("recordMesh", null, "", 3, 6);
        PuzzleButton("btnView", "VIEW", null, -4, -6, game, "ViewPuzzle");
        PuzzleButton("btnShuffle", "SHUFFLE", null, 0, -6, game, "ShufflePuzzle");
        PuzzleButton("btnHome", "HOME", null, 4, -6, game, "HomeButtonClick");
        // Off screen below until the win slides it up to y 0.2.
        game.panelWin = B.Pic("panelWin", null, "panel_win", 0, -8).gameObject;
        PuzzleButton("btnNext", "NEXT", game.panelWin, -3, 0, game, "NextButtonClick");
        PuzzleButton("btnRestart", "RESTART", game.panelWin, -1, 0, game, "ButtonRestartClick");
        PuzzleButton("btnShare", "SHARE", game.panelWin, 1, 0, game, "ShareButtonClick");
        PuzzleButton("btnHomeWin", "HOME", game.panelWin, 3, 0, game, "HomeButtonClick");
        foreach (var (dir, method) in new[] { ("left", "GetSwipeLeft"), ("right", "GetSwipeRight"), ("up", "GetSwipeUp"), ("down", "GetSwipeDown") })
            Host.Swipes[dir] = B.Wire(new Signal(), game, method);
    }

    static void PuzzleButton(string name, string label, GameObject parent, float x, float y, Component target, string method)
    {
        var b = B.Button(name, parent, x, y, target, method);
        b.GetComponent<BoxCollider2D>().size = new Vector2(1.8f, 0.8f);
        b.AddComponent<TextMesh>().text = label;
    }

    /// <summary>The level's picture cut into dimension x dimension square tiles, row by row from
    /// the bottom-left, as Game9Puzzle.NextButtonClick cuts it.</summary>
    static void CutLevel(int level, int dimension)
    {
        var sprites = Resources.LoadAll<Sprite>("ImagesLevel");
        GameStateManager.IdLevel = level;
        GameStateManager.Dimension = dimension;
        GameStateManager.CurrentSprite = sprites[level];
        Texture2D t = sprites[level].texture;
        float w = t.width / dimension;
        GameStateManager.WidthImage = w;
        GameStateManager.CurrentSpriteArr = new Sprite[dimension * dimension];
        for (int j = 0; j < dimension * dimension; j++)
            GameStateManager.CurrentSpriteArr[j] = Sprite.Create(t, new Rect((j % dimension) * w, (j / dimension) * w, w, w), new Vector2(0, 0));
    }
}
