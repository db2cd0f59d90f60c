// The word-chain scenes: classic, combo, sudden death, 60 seconds, against the computer, and the
// Rekap list of the last game's words. WordScene builds what GameSambungKata looks up.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The game's objects, its on-screen keyboard, the second-chance panel and the flow controller.</summary>
    internal static T WordScene<T>(GamePlayManager.GameStatus status = GamePlayManager.GameStatus.Play) where T : GameSambungKata
    {
        Manager(status);
        var game = B.Obj("GameSambungKata").AddComponent<T>();
        game.notif = game.prevnotif = game.currentWord = ""; // public strings, serialized empty as the inspector does

        B.Text("scoreValue", null, "", -2, 4.5f);
        B.Text("recordValue", null, "", 2, 4.5f);
        B.Text("textMain", null, "", -1, 2.5f);
        B.Text("textBreak", null, "", 1, 2.5f).gameObject.AddComponent<MeshRenderer>();
        B.UIText("wordText");
        B.UIText("currentText");
        B.UIText("meaningText");
        var input = B.Obj("InputField").AddComponent<InputField>();
        B.UIText("Text", input.gameObject);
        var notif = B.Obj("panelNotif", null, 0, 1);
        notif.AddComponent<AnimateManager>();
        B.Text("notifText", notif);
        B.Pic("runnerTimer", null, "timer_bar", 0, 3.5f);
        B.Pic("ppImg", null, null, -3, 1.5f);
        B.Button("restartButton", null, 4, 4.5f, game, "RestartButton");
        foreach (var (turn, label, x) in new[] { ("PlayerTurn", "Giliran Kamu", -1.4f), ("EnemyTurn", "Giliran Lawan", 3.2f) })
        {
            var go = B.Obj(turn, null, x, 1.5f);
            B.Text("label", go, label);
            B.Frames(B.Obj("icon", go), turn == "PlayerTurn" ? "player" : "enemy", 4);
        }

        // The keyboard: four rows of keys one unit apart, below everything else.
        var keyboard = B.Obj("Keyboard", null, 0, -2);
        var manager = keyboard.AddComponent<KeyboardManager>();
        B.Wire(manager.KeyboardEvent, game, "InputWord");
        var keys = B.Obj("Keys", keyboard);
        manager.keys = keys;
        string[] rows = { "qwertyuiop", "asdfghjkl", "zxcvbnm", "" };
        string[][] extra = { new string[0], new[] { "back" }, new[] { "clear" }, new[] { "space", "ok" } };
        for (int r = 0; r < rows.Length; r++)
        {
            int i = 0;
            foreach (var name in System.Linq.Enumerable.Concat(System.Linq.Enumerable.Select(rows[r], c => c.ToString()), extra[r]))
            {
                var key = B.Obj(name, keys, -4.5f + 1.1f * i++, -1.1f * r);
                key.AddComponent<BoxCollider2D>();
                B.Wire(key.AddComponent<KeyboardInputHit>().PressEvent, manager, "KeyPressed");
            }
        }
        B.Button("buttonShow", keyboard, 5, 1, game, "ShowCustomKeyboard");

        // The second-chance panel, above the game, closed until the first game over.
        var ads = B.Obj("VideoAdsManager").AddComponent<VideoAdsManager>();
        var panel = B.Obj("panelVideo", null, 0, 6);
        ads.panel = panel;
        B.Text("titleVideo", panel, "Kesempatan Kedua? Tonton video", 0, 1);
        B.Button("buttonWatch", panel, -2, 0, game, "ShowAds");
        B.Button("buttonClose", panel, 0, 0, ads, "ClosePanel");
        B.Button("buttonOk", panel, 2, 0, ads, "OkPanel");
        panel.SetActive(false);
        return game;
    }

    static void Scene_SambungKata() { WordScene<GameSambungKata>(); }
    static void Scene_SambungKataBung() { WordScene<GameSambungKata>(); }
    static void Scene_SambungKataSuddenDeath() { WordScene<SambungKataSuddenDeath>(); }
    static void Scene_SambungKataTimer() { WordScene<SambungKataTimeMode>(); }

    static void Scene_SambungKataCombo()
    {
        var game = WordScene<SambungKataCombo>();
        game.comboObject = B.Obj("comboObject", null, 3, 4);
        game.comboObject.AddComponent<AnimateManager>().animasiControls.Add(
            new AnimasiControl { type = AnimasiControl.AnimateType.Scale, animateValue = Vector3.one, duration = 0.2f });
        B.Text("comboValue", game.comboObject);
        game.bonusObject = B.Obj("bonusObject");
        B.Text("bonusValue", game.bonusObject).gameObject.AddComponent<MeshRenderer>();
    }

    /// <summary>The words of the last game: rows copied from two row objects into a list.</summary>
    static void Scene_RekapKata()
    {
        Manager(GamePlayManager.GameStatus.Rekap);
        var list = new GameObject("contentList", typeof(RectTransform));
        var rows = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            rows[i] = new GameObject(i == 0 ? "rowA" : "rowB", typeof(RectTransform));
            foreach (var part in new[] { "title", "description", "lastPiece" }) B.UIText(part, rows[i]);
            rows[i].AsPrefab();
        }
        var rekap = B.Obj("Rekap").AddComponent<RekapScript>();
        rekap.contentList = list;
        rekap.contentItemA = rows[0];
        rekap.contentItemB = rows[1];
    }
}
