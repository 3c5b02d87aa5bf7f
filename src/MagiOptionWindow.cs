/*
 * Drives the option window that MagiOptionButton spawns, reaching the game controller through the
 * OptionBt link for sounds and state changes. Screens are swapped by toggling children by index:
 * child 0 holds the menu (0), help (1) and sound settings (2), and child 1 is the tips popup. The
 * sound sliders read and write the "BGM" and "SE" PlayerPrefs keys, which the sound controller
 * components poll every frame. The window destroys itself on close, after undoing what OptionOpen
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiOptionWindow : MonoBehaviour {
    /// <summary>
    /// Set by MagiOptionButton.OptionOpen right after instantiation; every method except LinkPP,
    /// BGMVol and SEVol dereferences it.
    /// </summary>
    public GameObject OptionBt; // オプションボタンのオブジェクト

    /// <summary>
    /// ウィンドウを閉じる
    /// </summary>
    public void WindowClose() {
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        // Open is cleared before the window is destroyed so the button can open a new window
        // afterwards; skipping this leaves the button permanently blocked.
        OptionBt.GetComponent<MagiOptionButton>().Open = false;
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().ChangeState(0);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// ヘルプを開く
    /// </summary>
    public void HelpOpen() {
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        // The help screen replaces the menu by deactivating child 0 and activating child 1 under
        // the first child.
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// サウンド設定を開く
    /// </summary>
    public void SoundOpen() {
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        // The sliders are loaded from the stored values before the sound panel is shown, so they
        // open at the saved volumes rather than their scene defaults.
        transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetComponent<Slider>().value = PlayerPrefs.GetFloat("BGM");
        transform.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Slider>().value = PlayerPrefs.GetFloat("SE");
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
    }
    /// <summary>
    /// ゲーム説明を開く
    /// </summary>
    public void TipsOpen(int n) {
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        // Each case from 0 through 10 writes one tip text into the popup and shows it; any other n
        // matches no case and nothing is shown.
        switch (n) {
            case 0:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "魔方陣を２回タップすると\nモンスターが生成されます";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 1:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "貯蓄魔力は自動で増えます\n(６時間で１００％)";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "付与魔力はモンスターレベルによって\n大幅に増えます（１０レベル毎）";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 3:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "モンスターをタップして\n魔力を与えレベルアップ";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 4:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "同レベルを重ね合わせる事（合体）\nでもレベルアップ";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 5:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "合体すると出現します\n開放すると現在の最高レベルが\n出現することも！";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 6:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "１分間貯蓄魔力量に関係なく\n魔力付与できるモード\n（一度使用すると１時間使用できません）";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 7:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "出現させたモンスターが登録されます";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 8:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "所持魔力の５０％を消費し\n交換することができます";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 9:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "モンスターをつかんで画面下部で離すと\nモンスターを捨てることができます";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
            case 10:
                transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "レベル１００を出現させると\nそれまでの時間が表示されます\n最速を目指そう！（一度のみ）";
                transform.GetChild(1).gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// プライバシーポリシーを開く
    /// </summary>
    public void LinkPP() {
        // Opens the privacy policy page in an external browser; no sound is played and the window
        // stays as it is.
        Application.OpenURL("https://studio.example/privacy/pp.html");
    }
    /// <summary>
    /// ゲーム説明リストを閉じる
    /// </summary>
    public void BackBt() {
        OptionBt.GetComponent<MagiOptionButton>().GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        // Hides only the tips popup; the panel under child 0 stays as it was.
        transform.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// BGM音量調整
    /// </summary>
    public void BGMVol() {
        // Writes the BGM slider value straight to PlayerPrefs; the music AudioSources pick it up
        // on their next Update because they compare against this key.
        PlayerPrefs.SetFloat("BGM", transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetComponent<Slider>().value);
    }
    /// <summary>
    /// SE音量調整
    /// </summary>
    public void SEVol() {
        // Same as BGMVol for the "SE" key, which MagiSEController polls.
        PlayerPrefs.SetFloat("SE", transform.GetChild(0).GetChild(2).GetChild(1).GetChild(0).GetComponent<Slider>().value);
    }
}
