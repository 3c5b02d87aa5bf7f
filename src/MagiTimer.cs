using UnityEngine;
using System;
 
public static class MagiTimer {
    private static DateTime UnixEpoch = new DateTime (2000, 1, 1, 0, 0, 0, 0);

    /// <summary>
    /// Whole seconds since UnixEpoch; fractions are truncated toward zero.
    /// </summary>
    public static int GetUnixTime (DateTime dateTime) {
        return (int)(dateTime - UnixEpoch).TotalSeconds;
    }
}
