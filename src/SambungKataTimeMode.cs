/*
 * Timed mode: one 60-second clock set at start, and SetTimer is emptied so calls to it leave that
 * clock running.
 */
using UnityEngine;
using DG.Tweening;
using Reign;
public class SambungKataTimeMode : GameSambungKata {

    protected override void StartSub()
    {
        TIMER_GAMES_ARR = new float[] { 60f, 0, 0 };
        currentTimer = TIMER_GAMES_ARR[0];

        GameStateManager.GetExtensionMode = ExtensionMode.PlayerTimer;
    }

    public override void SetTimer()
    {

    }
}
