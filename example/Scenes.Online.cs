// The online scenes: the games-service part of the Menu (GooglePlay's sign-in and its invitation and
// match popups), the online match (SambungKataOnline) and the waiting screen (OnlineWaiting).
using UnityEngine;

public static partial class Scenes
{
    static partial void MenuOnline() { Online(); }

    /// <summary>GooglePlay with its two popups, closed, above the other objects.</summary>
    static GooglePlay Online()
    {
        var gp = B.Obj("GooglePlay").AddComponent<GooglePlay>();
        gp.InviteOutHandler = Popup(gp, "InviteOutHandler", "Tantangan dari", 8, "Invite");
        gp.MatchOutHandler = Popup(gp, "MatchOutHandler", "Giliranmu melawan", 11, "Match");
        return gp;
    }

    static GameObject Popup(GooglePlay gp, string name, string title, float y, string what)
    {
        var popup = B.Obj(name, null, 0, y);
        popup.AddComponent<AnimateManager>();
        B.Text("title" + what, popup, title, 0, 1);
        B.Text("namaText", popup);
        B.Button("ok" + what, popup, -1, -1, gp, "PressOk" + what);
        B.Button("reject" + what, popup, 1, -1, gp, "PressReject" + what);
        popup.SetActive(false);
        return popup;
    }

    static void Scene_SambungKataOnline()
    {
        Online();
        WordScene<GameSambungKata>();
    }

    static void Scene_OnlineWaiting()
    {
        Manager(GamePlayManager.GameStatus.OnlineWait);
        B.Text("waitText", null, "Menunggu lawan", 0, 0);
    }
}
