// Stand-in for the inspector-wired signal plug-in (Signal, SignalAttribute), not the plug-in
// itself: a signal holds (target object, method name) pairs that the host wires as the scene's
// inspector would, and Invoke calls each method by name on the target's scripts, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a method as one that signals may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SignalAttribute : Attribute { }

public class Signal
{
    readonly Type[] types;
    readonly List<KeyValuePair<UnityEngine.Object, string>> listeners = new List<KeyValuePair<UnityEngine.Object, string>>();

    /// <summary>The types of the values that Invoke passes.</summary>
    public Signal(params Type[] types) { this.types = types; }

    /// <summary>Wires a call: target is a GameObject (every script of it that has the method) or one script.</summary>
    public void AddListener(UnityEngine.Object target, string method)
    {
        listeners.Add(new KeyValuePair<UnityEngine.Object, string>(target, method));
    }

    public void Invoke(params object[] args)
    {
        foreach (var l in listeners.ToArray())
        {
            if (l.Key == null) continue; // the target was destroyed
            var scripts = l.Key is GameObject go ? go.GetComponents<MonoBehaviour>() : new[] { (MonoBehaviour)l.Key };
            bool found = false;
            foreach (var mb in scripts)
            {
                var m = Engine.FindMethod(mb.GetType(), l.Value, types.Length);
                if (m == null) continue;
                found = true;
                try { m.Invoke(mb, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            if (!found) throw new MissingMethodException(l.Key.name, l.Value);
        }
    }
}
