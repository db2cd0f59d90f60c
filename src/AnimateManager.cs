using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>One tween of an AnimateManager: move the object to animateValue (world x, y) or scale it to animateValue.</summary>
[System.Serializable]
public class AnimasiControl
{
    public enum AnimateType { Move, Scale }
    public AnimateType type;
    public Vector3 animateValue;
    public float duration = 1f;
    public float delay;
    public Ease ease = Ease.OutQuad;
}

/// <summary>
/// Tweens its object through the inspector-set controls (PlayTweens) and back to where it was
/// before the first play (ReBackTweens). playOnStart plays them when the scene starts.
/// </summary>
public class AnimateManager : MonoBehaviour
{
    public List<AnimasiControl> animasiControls = new List<AnimasiControl>();
    public bool playOnStart;

    Vector3 startPosition, startScale;
    bool recorded;
    Tween longest;

    void Start()
    {
        if (playOnStart) PlayTweens();
    }

    public void PlayTweens()
    {
        Record();
        longest = null;
        float end = -1;
        foreach (var c in animasiControls)
            Run(c, c.animateValue, ref end);
    }

    public void ReBackTweens()
    {
        Record();
        longest = null;
        float end = -1;
        foreach (var c in animasiControls)
            Run(c, c.type == AnimasiControl.AnimateType.Move ? startPosition : startScale, ref end);
    }

    /// <summary>The tween of the last play that ends last; null before any play.</summary>
    public Tween GetTweenLongest()
    {
        return longest;
    }

    void Record()
    {
        if (recorded) return;
        recorded = true;
        startPosition = transform.position;
        startScale = transform.localScale;
    }

    void Run(AnimasiControl c, Vector3 to, ref float end)
    {
        Tween t;
        if (c.type == AnimasiControl.AnimateType.Scale)
            t = transform.DOScale(to, c.duration).SetDelay(c.delay).SetEase(c.ease);
        else
        {
            transform.DOMoveX(to.x, c.duration).SetDelay(c.delay).SetEase(c.ease);
            t = transform.DOMoveY(to.y, c.duration).SetDelay(c.delay).SetEase(c.ease);
        }
        if (c.delay + c.duration > end)
        {
            end = c.delay + c.duration;
            longest = t;
        }
    }
}
