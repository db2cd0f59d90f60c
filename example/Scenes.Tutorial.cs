// The Tutorial scene: five pages 5 units apart under Content, the dot row (dot_0..dot_4, frame 1 =
// current page; a touch on a dot jumps to its page), swipes that step one page, and a Back button.
// `scene Tutorial [Menu|Game|Online] [ModeGame] [ExtensionMode]` sets where Back goes, as the menu
// button that opens the tutorial would (no word: back to Menu).
using System;
using UnityEngine;

public static partial class Scenes
{
    static void Scene_Tutorial()
    {
        Manager(GamePlayManager.GameStatus.Tutorial);
        GameStateManager.ModeNextScene next;
        GameStateManager.NextTutorialScene = Host.SceneArgs.Length > 0 && Enum.TryParse(Host.SceneArgs[0], out next) ? next : GameStateManager.ModeNextScene.Menu;
        var tutorial = B.Obj("Tutorial").AddComponent<Tutorial>();
        var content = B.Obj("Content");
        var dots = B.Obj("Dot", null, 0, -4);
        for (int i = 0; i < 5; i++)
        {
            B.Pic("page_" + i, content, "tutorial_" + i, 5 * i, 0);
            var dot = B.Obj("dot_" + i, dots, -2.4f + 1.2f * i, 0);
            B.Frames(dot, "frame", 2);
            dot.AddComponent<BoxCollider2D>();
            B.Wire(dot.AddComponent<KeyboardInputHit>().PressEvent, tutorial, "PressDot");
        }
        Host.Swipes["left"] = B.Wire(new Signal(), tutorial, "SwipeLeft");
        Host.Swipes["right"] = B.Wire(new Signal(), tutorial, "SwipeRight");
        B.Button("backButton", null, -4, 4, tutorial, "Back").AddComponent<TextMesh>().text = "KEMBALI";
    }
}
