// Scene Leaderboard: the LeaderBoard script with its row object (a prefab), the period and mode
// tabs (LeaderBoardButton), the header and the status text that the script writes to.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A LeaderBoard object with the TextMesh child it writes its status to; also used by
    /// the scenes whose scripts call LeaderBoard.instance (the puzzle, the quiz).</summary>
    internal static LeaderBoard LeaderBoardObject()
    {
        var lb = B.Obj("LeaderBoard").AddComponent<LeaderBoard>();
        B.Text("status", lb.gameObject, "", 0, 0);
        return lb;
    }

    static void Scene_Leaderboard()
    {
        Manager(GamePlayManager.GameStatus.Leaderboard);
        var lb = LeaderBoardObject();
        var row = B.Obj("scoreText");
        B.Text("count", row, "", 0, 0);
        B.Text("name", row, "", 1, 0);
        B.Text("score", row, "", 4, 0);
        B.Pic("ribbon", row, "ribbon", -0.6f, 0);
        row.AsPrefab();
        B.Set(lb, "scoreText", row.transform);
        B.Frames(B.Obj("header_bg", null, 0, 5), "header_bg", 5).SetFrame(1);
        B.Text("text_header", null, "LAWAN BUNG KATA", 0, 5); // the board shown first (App_ID 75)
        B.Text("text_subtitle", null, "", 0, 2.6f);
        string[] modes = { "btn_sendiri", "btn_bung", "btn_combo", "btn_timer", "btn_sudden" };
        for (int i = 0; i < modes.Length; i++) Tab(modes[i], -4 + 2 * i, 4);
        foreach (var (name, x) in new[] { ("btn_day", -2f), ("btn_week", 0f), ("btn_all", 2f) })
            B.Frames(Tab(name, x, 3.3f), name, 2);
        Tab("btn_back", -4, -4);
        B.Text("option", B.Obj("btn_option", null, 4, -4), "");
    }

    static GameObject Tab(string name, float x, float y)
    {
        var go = B.Obj(name, null, x, y);
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.8f, 0.6f);
        go.AddComponent<LeaderBoardButton>();
        return go;
    }
}
