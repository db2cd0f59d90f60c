// The GameOver scene: score, best, new-record badge, the mascot's win/lose picture, the win and
// bonus panels, and the buttons (ButtonManager) Retry, Share, Menu, Rekap, Unlock.
using UnityEngine;

public static partial class Scenes
{
    static void Scene_GameOver()
    {
        Manager(GamePlayManager.GameStatus.GameOver);
        var go = B.Obj("GameOver").AddComponent<GameOver>();
        go.scoreText = B.Text("scoreText", null, "", 0, 3).gameObject;
        go.bestScoreText = B.Text("bestScoreText", null, "", 0, 2).gameObject;
        go.imgNewScore = B.Pic("imgNewScore", null, "new_record", 2, 3).gameObject;
        go.bungkata = B.Obj("mascot", null, -2, 0);
        // 0 lose, 1 win, 2 online lose, 3 online win, 4 Neng Bunga lose, 5 Neng Bunga win
        B.Frames(go.bungkata, "mascot", 6);
        go.otherPanel = Panel("otherPanel", 1);
        go.otherPanel2 = Panel("otherPanel2", 0);

        var buttons = new[] {
            ("retryButton", "ULANG", ButtonManager.ButtonName.Retry),
            ("shareButton", "BAGIKAN", ButtonManager.ButtonName.Share),
            ("menuButton", "MENU", ButtonManager.ButtonName.BackGameOver),
            ("rekapButton", "REKAP", ButtonManager.ButtonName.Rekap),
            ("unlockButton", "NENG BUNGA", ButtonManager.ButtonName.Unlock) };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button slides up into its row at the start; a click while it moves is ignored.
            var b = B.Text(buttons[i].Item1, null, buttons[i].Item2, -4 + 2 * i, -6).gameObject;
            b.AddComponent<BoxCollider2D>();
            b.AddComponent<ButtonManager>().buttonTipe = buttons[i].Item3;
            var frame = b.AddComponent<ButtonFrame>(); // pressed picture while the mouse is down
            frame.spriteDefault = B.Blank(buttons[i].Item1 + "_0");
            frame.spriteActive = B.Blank(buttons[i].Item1 + "_1");
            b.AddComponent<SpriteRenderer>().sprite = frame.spriteDefault;
            var anim = b.AddComponent<AnimateManager>();
            anim.playOnStart = true;
            anim.animasiControls.Add(new AnimasiControl { animateValue = new Vector3(-4 + 2 * i, -4, 0), duration = 0.5f, delay = 0.1f * i });
        }
    }

    static GameObject Panel(string name, float y)
    {
        var panel = B.Obj(name, null, 2, y);
        B.Text("otherLabel", panel, "", 0, 0.3f);
        B.Text("otherValue", panel, "", 0, -0.3f);
        return panel;
    }
}
