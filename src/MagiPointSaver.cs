/*
 * Keeps the points total in the "magiPoint" PlayerPrefs key. Adding to a missing key starts from
 * MagiNumberSetting.FirstPoint(). Subtracting reports whether the spend was allowed, so callers
 * act only on true.
 */
using UnityEngine;

public static class MagiPointSaver {
    /// <summary>
    /// 付与魔力加算
    /// </summary>
    public static bool AddPoint(float value) {
        if (PlayerPrefs.HasKey("magiPoint")) {
            PlayerPrefs.SetFloat("magiPoint", PlayerPrefs.GetFloat("magiPoint") + value);
        } else {
            // With no saved total yet, the addition starts from the initial amount instead of
            // zero.
            PlayerPrefs.SetFloat("magiPoint", MagiNumberSetting.FirstPoint() + value);
        }
        // Always true; there is no failing path.
        return true;
    }
    /// <summary>
    /// 付与魔力減算
    /// </summary>
    public static bool SubtractionPoint(float value, bool BonusTime) {
        bool flg = false;
        if (PlayerPrefs.HasKey("magiPoint")) {
            float PrefsPoint = PlayerPrefs.GetFloat("magiPoint");
            if(BonusTime) {
                flg = true;
            } else if (PrefsPoint >= value) {
                PlayerPrefs.SetFloat("magiPoint", PrefsPoint - value);
                flg = true;
            }
        }
        return flg;
    }
}
