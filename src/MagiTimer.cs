using UnityEngine;
using System;
 
public static class MagiTimer {
    private static DateTime Epoch = new DateTime (2000, 1, 1, 0, 0, 0, 0);

    /// <summary>
    /// Whole seconds since Epoch; fractions are truncated toward zero.
    /// </summary>
    public static int GetUnixTime (DateTime dateTime) {
        return (int)(dateTime - Epoch).TotalSeconds;
    }
}
