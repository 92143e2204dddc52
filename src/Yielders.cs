using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A better yielder than the one provided with Unity.
/// Provides caching of commonly used yield instructions.
/// 
/// Usage: Instead of writing "yield return new WaitForSeconds(0.5f);" write "yield return Yielders.Get(0.5f);"
/// Usage: Instead of writing "yield return new WaitForEndOfFrame();" write "yield return Yielders.EndOfFrame;"
/// Usage: Instead of writing "yield return new WaitForFixedUpdate();" write "yield return Yielders.FixedUpdate;"
/// </summary>
public static class Yielders {
    // A float comparer to stop us allocating for float lookup in the dictionary
    class FloatComparer : IEqualityComparer<float> {
        bool IEqualityComparer<float>.Equals(float x, float y) {
            return x == y;
        }

        int IEqualityComparer<float>.GetHashCode(float obj) {
            return obj.GetHashCode();
        }
    }

    /// <summary>
    /// Keys are exact floats, so 0.5f and 0.50001f get separate entries. Each distinct duration is
    /// kept for the life of the program.
    /// </summary>
    static Dictionary<float, WaitForSeconds> timeInterval = new Dictionary<float, WaitForSeconds>(50, new FloatComparer());
    static Dictionary<float, WaitForSeconds> realTimeInterval = new Dictionary<float, WaitForSeconds>(50, new FloatComparer());
    static WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();
    static WaitForFixedUpdate fixedUpdate = new WaitForFixedUpdate();

    //Wrappers for the above
    public static WaitForEndOfFrame EndOfFrame {
        get {
            return endOfFrame;
        }
    }

    public static WaitForFixedUpdate FixedUpdate {
        get {
            return fixedUpdate;
        }
    }

    /// <summary>
    /// Returns one shared WaitForSeconds per duration, and the same instance is reused by every
    /// coroutine that asks for it.
    /// </summary>
    public static WaitForSeconds Get(float seconds) {
        if (!timeInterval.ContainsKey(seconds))
            timeInterval.Add(seconds, new WaitForSeconds(seconds));

        return timeInterval[seconds];
    }

    // Use realtime seconds, NOT affected by timescale. Uses dictionary for caching
    public static WaitForSeconds GetRealTime(float seconds) {
        // Converts real seconds into the scaled seconds WaitForSeconds counts. For example, 1 real
        // second at timeScale 0.5 becomes a 0.5 wait. The result only matches real time if the
        // scale holds for the whole wait.
        float key = seconds * Time.timeScale;      // have to do this, in case the timescale ever changes, if it never does, there is little overhead
        if (!realTimeInterval.ContainsKey(key))
            realTimeInterval.Add(key, new WaitForSeconds(key));

        return realTimeInterval[key];
    }
}
