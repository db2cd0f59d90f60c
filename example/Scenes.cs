// The host's scenes, which are not written as scene files: for each scene name that the code
// loads, a method Scene_NAME creates the objects that the scripts look up, attaches the scripts,
// sets their inspector fields and wires their Signals.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static void Build(string name)
    {
        var m = typeof(Scenes).GetMethod("Scene_" + name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        if (m == null) { Debug.Log("no scene " + name); return; }
        m.Invoke(null, null);
    }

    /// <summary>The scene's flow controller with its status.</summary>
    static GamePlayManager Manager(GamePlayManager.GameStatus status)
    {
        var gpm = B.Obj("GamePlayManager").AddComponent<GamePlayManager>();
        gpm.gameStatus = status;
        return gpm;
    }

    static void Scene_Splash()
    {
        Manager(GamePlayManager.GameStatus.SplashScreen);
        B.Pic("logo", null, "splash_logo");
    }

    static void Scene_Loading()
    {
        Manager(GamePlayManager.GameStatus.Loading);
        B.Obj("Loading").AddComponent<LoadingScript>();
        var tips = B.Text("tips", null, "", 0, -2);
        tips.gameObject.AddComponent<Utility.TextEnter>();
        B.Text("title", null, "", 0, 2);
        B.Frames(B.Obj("mascot_loading", null, 0, 0), "mascot_loading", 2);
        foreach (var part in new[] { "tips", "title", "mascot_loading" })
            GameObject.Find(part).AddComponent<AnimateManager>();
    }

    static void Scene_Menu()
    {
        var gpm = Manager(GamePlayManager.GameStatus.Intro);
        B.Obj("MainMenu").AddComponent<MainMenu>();
        // The player's name: a tap opens the phone keyboard and the field rises to toPos above it.
        var field = B.Obj("textField", null, 0, -1);
        field.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
        B.Text("text", field);
        field.AddComponent<AnimateManager>().animasiControls.Add(new AnimasiControl { duration = 0.3f });
        field.AddComponent<GuiTextField>().toPos = new Vector2(0, 1);
        // The phone's own name prompt, as the name button of the menu opens it.
        B.Button("nameButton", null, 0, -2.5f, gpm, "CallInputName").AddComponent<TextMesh>().text = "NAMA";
        B.Obj("NotificationTest").AddComponent<NotificationTest>();
        MenuOnline();
    }

    /// <summary>The games-service part of the Menu (sign-in, invitation and match popups).</summary>
    static partial void MenuOnline();
}
