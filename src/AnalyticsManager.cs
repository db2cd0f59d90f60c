using UnityEngine;

/// <summary>The analytics calls; the analytics service is not rebuilt, so each one is a console line.</summary>
public static class AnalyticsManager
{
    public static void LogButton(string button) { Engine.Say("analytics", "button " + button); }
    public static void LogEvent(string name, int value) { Engine.Say("analytics", "event " + name + " = " + value); }
    public static void LogScore(string name, int score) { Engine.Say("analytics", "score " + name + " = " + score); }
}
