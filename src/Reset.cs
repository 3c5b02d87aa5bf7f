/*
 * Holds test and maintenance actions. It shows the app's pause and resume state in a Text
 * component, and it can rewrite the saved PlayerPrefs either to a fresh-game state or to a fixed
 * late-game state. Both actions reload the active scene, so every component reads the new values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Reset : MonoBehaviour {
    public GameObject GameCtrl;

    void OnApplicationPause(bool pauseStatus) {
        // The text is overwritten at once by one of the two branches below.
        GetComponent<Text>().text = "check";
        if (pauseStatus) { // アプリがPauseになるときの処理
            GetComponent<Text>().text = "onPause";
        } else { // アプリがPause解除のときの処理
            GetComponent<Text>().text = "onResume";
            // On resume the controller is set to state 0, the same state the option window
            // restores on close.
            GameCtrl.GetComponent<MagiGameController>().ChangeState(0);
        }
    }
    /// <summary>
    /// リセットボタン
    /// </summary>
    public void ResetBt() {
        PlayerPrefs.SetInt("Tutorial", 0);
        PlayerPrefs.SetInt("MaxLevel", 1);
        PlayerPrefs.SetInt("LastTradeNumber", 1);
        PlayerPrefs.SetFloat("magiPoint", MagiNumberSetting.FirstPoint());
        // Timestamps are whole seconds from MagiTimer.GetUnixTime; each call reads the clock
        // again, so these values can differ by a second.
        PlayerPrefs.SetInt("LastUpdateTime", MagiTimer.GetUnixTime(System.DateTime.Now));
        PlayerPrefs.SetString("GameStatus", string.Empty);
        // The auto end time is set AutoRebootTime seconds in the past, and the next line puts the
        // start a further AutoTimer seconds before that.
        PlayerPrefs.SetInt("AutoEndTime", MagiTimer.GetUnixTime(System.DateTime.Now) - MagiNumberSetting.AutoRebootTime);
        PlayerPrefs.SetInt("AutoStartTime", PlayerPrefs.GetInt("AutoEndTime") - MagiNumberSetting.AutoTimer);
        // The crystal time is set CrystalRespawnTime seconds in the past.
        PlayerPrefs.SetInt("LastCrystalTime", MagiTimer.GetUnixTime(System.DateTime.Now) - MagiNumberSetting.CrystalRespawnTime);
        PlayerPrefs.SetInt("AutoCount", 0);
        PlayerPrefs.SetInt("TimeAttack", MagiTimer.GetUnixTime(System.DateTime.Now));
        // Reloading the scene is what makes the new values take effect; without it, running
        // objects keep their old state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// おまけコマンド
    /// </summary>
    public void EndCheckBt() {
        PlayerPrefs.SetFloat("magiPoint", 100);
        // The game status string is written as it stands; its layout is read by the game
        // controller.
        PlayerPrefs.SetString("GameStatus", "99,80:0:0:0:");
        PlayerPrefs.SetInt("MaxLevel", 99);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
