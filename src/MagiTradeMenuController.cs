/*
 * Runs the trade menu, where a shown item image is swapped for points and placed on the first
 * empty board slot. TradeButton checks for a free slot, then spends the item's rate through
 * MagiPointSaver. It then writes the new object into the controller's lists, saves and returns to
 * play. When it fails, it sets MessageFlg and MagicFlg, and Update shows the matching error panel
 * (the parent's child 1).
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiTradeMenuController : MonoBehaviour {
    bool MessageFlg; // エラーメッセージフラグ
    /// <summary>
    /// True means no empty slot was found; false means there were not enough points.
    /// </summary>
    bool MagicFlg; // エラーメッセージ判別フラグ
    public GameObject GameCtrl; // ゲームコントローラ
    /// <summary>
    /// Index of the slot found by TradeButton, shared between its search and the placement steps.
    /// </summary>
    int ListNum;

    void Start () {
		
	}
	
	void Update () {
        // エラーメッセージ表示・非表示切り替え
        if (MessageFlg) {
            if(!transform.parent.GetChild(1).gameObject.activeSelf) {
                // Each error case shows a different message child; the no-slot case also shows the
                // panel's child 1, which the other case hides.
                if (MagicFlg) {
                    transform.parent.GetChild(1).gameObject.SetActive(true);
                    transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                    transform.parent.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
                    transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(true);
                } else {
                    transform.parent.GetChild(1).gameObject.SetActive(true);
                    transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
                    transform.parent.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
                    transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(false);
                }
            }
            // Only the not-enough-points message is dismissed by a Fire1 press here; the no-slot
            // message stays until MessageFlg is cleared some other way.
            if(!MagicFlg && Input.GetButtonDown("Fire1")) {
                MessageFlg = false;
            }
        } else {
            if(transform.parent.GetChild(1).gameObject.activeSelf) {
                transform.parent.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 戻るボタン（ゲーム部分に戻る）
    /// </summary>
    public void BackButton() {
        GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        GameCtrl.GetComponent<MagiGameController>().ReturnPlay();
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// アイテムを交換したらゲームに戻る
    /// </summary>
    public void TradeButton(Image img) {
        // 空きゲームボードの検索
        if (img.gameObject.activeSelf) {
            GameObject EmptySetCube = null;
            int i = 0;
            foreach (GameObject ip in GameCtrl.GetComponent<MagiGameController>().ObjectList) {
                // A slot counts as empty only if it has level 0 and is not a crystal; the first
                // such slot in list order is taken.
                if (ip.GetComponent<MagiObjectStatus>().Level == 0 && !ip.GetComponent<MagiObjectStatus>().isCrystal) {
                    EmptySetCube = ip;
                    ListNum = i;
                    break;
                }
                i++;
            }
            // 空きゲームボードがあれば付与魔力の確認
            if (EmptySetCube != null) {
                // Trade rates are indexed from zero while the number in the sprite name starts at
                // 1, so item 3 costs TradeRate[2]. Passing false means points are always deducted.
                if (MagiPointSaver.SubtractionPoint(MagiNumberSetting.TradeRate[ImgToNumber(img) - 1],false)) {
                    // 付与魔力が十分にあれば交換処理
                    PlayerPrefs.SetInt("LastTradeNumber", ImgToNumber(img));
                    // The generated object replaces the empty slot entry at the same index, so
                    // ObjectList and magic stay aligned by ListNum.
                    GameCtrl.GetComponent<MagiGameController>().ObjectList[ListNum] = EmptySetCube.GetComponent<MagiObjectGenerator>().Generate((ImgToNumber(img)));
                    GameCtrl.GetComponent<MagiGameController>().magic[ListNum].GetComponent<Animator>().SetInteger("Number", GameCtrl.GetComponent<MagiGameController>().MagicNum);
                    GameCtrl.GetComponent<MagiGameController>().magic[ListNum].GetComponent<Animator>().SetBool("loopFlg", true);
                    // The state is saved after the list is updated so the saved game includes the
                    // traded object; BackButton then destroys this menu.
                    GameCtrl.GetComponent<MagiGameController>().GameStateSaver();
                    BackButton();
                } else {
                    GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
                    MessageFlg = true;
                    MagicFlg = false;
                }
            } else {
                GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
                MessageFlg = true;
                MagicFlg = true;
            }
        }
    }

    /// <summary>
    /// 画像からオブジェクト番号変換処理
    /// </summary>
    private int ImgToNumber(Image img) {
        // Reads characters 7 to 9 of the sprite name as the item number, the same way the picture
        // menu does.
        return int.Parse(img.sprite.name.Substring(7, 3));
    }
}
