// Scene Quiz: the two-choice picture quiz. RandomImage shows a picture (its sprite name, e.g.
// 0_kucing, is what `show` prints) and puts the right and a wrong name on btn_left / btn_right,
// whose ButtonHitGame calls GameQuiz; the time bar shrinks over t seconds.
using UnityEngine;

public static partial class Scenes
{
    static void Scene_Quiz()
    {
        Manager(GamePlayManager.GameStatus.Play);
        LeaderBoardObject();
        var game = B.Obj("GameQuiz").AddComponent<GameQuiz>();
        game.parentPic = B.Pic("picture", null, null, 0, 1).gameObject;
        game.parentPic.AddComponent<RandomImage>().t = 10;
        B.Pic("timebar", null, "timebar", 0, 5);
        foreach (var (name, x, method) in new[] { ("btn_left", -2.5f, "GetButtonLeft"), ("btn_right", 2.5f, "GetButtonRight") })
        {
            var b = B.Button(name, null, x, -3, game, method);
            b.GetComponent<BoxCollider2D>().size = new Vector2(4, 1.5f);
            B.Text(name + "_text", b);
        }
        game.moveMesh = B.Text("moveMesh", null, "", -3, 6);
        game.recordMesh = B.Text("recordMesh", null, "", 3, 6);
        game.winText = B.Text("winText", null, "", 0, 5).gameObject;
        game.winText.AddComponent<AnimateManager>();
        game.starParticle = B.Obj("starParticle");
        game.starParticle.AddComponent<ParticleSystem>();
        game.blackPanel = B.Pic("blackPanel", null, "black_panel").gameObject;
        game.panelWin = B.Obj("panelWin", null, 0, -8);
        var back = B.Button("btnHome", null, -4, -6, game, "HomeButtonClick");
        back.AddComponent<TextMesh>().text = "BACK";
    }
}
