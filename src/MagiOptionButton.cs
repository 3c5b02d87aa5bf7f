/*
 * Opens at most one option window at a time: the Open flag blocks repeat clicks until the spawned
 * MagiOptionWindow, which is handed this button, clears it on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiOptionButton : MonoBehaviour {
    public GameObject OptionCvs; // オプションウィンドウ
    public GameObject GameCtrl; // ゲームコントローラー
    public bool Open; // オプションが開いていたらTrue

    /// <summary>
    /// オプションボタンが押された場合オプションウィンドウを開く
    /// </summary>
    public void OptionOpen() {
        if(!Open) {
            // The game controller's state is switched before the window is spawned;
            // MagiOptionWindow.WindowClose switches it back with ChangeState(0).
            GameCtrl.GetComponent<MagiGameController>().ChangeState(1);
            var OpenCvs = Instantiate(OptionCvs);
            // Gives the new window a link back to this button so it can reach GameCtrl and reset
            // Open.
            OpenCvs.GetComponent<MagiOptionWindow>().OptionBt = gameObject;
            Open = true;
        }
    }
}
