/*
 * Runs the picture menu, where tapping a shown monster image opens a detail window with its sprite
 * and name. The DetailFlg field is the only link between the tap handler and Update: ShowDetails
 * sets it, Update shows or hides the detail window (the parent's child 1) to match, and a Fire1
 * press clears it. BackButton hands control back to the game controller and destroys the whole
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiPictureMenuController : MonoBehaviour {

    public GameObject GameCtrl; // ゲームコントローラ
    bool DetailFlg; // 詳細ウィンドウフラグ

    void Start () {
		
	}
	
	void Update () {
        // 詳細ウィンドウのアクティブ切り替え
        if (DetailFlg) {
            // The window is only activated or deactivated when its current state differs, so
            // SetActive is not called again every frame.
            if(!transform.parent.GetChild(1).gameObject.activeSelf) {
                transform.parent.GetChild(1).gameObject.SetActive(true);
            }
            if(Input.GetButtonDown("Fire1")) {
                DetailFlg = false;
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
    /// 詳細ウィンドウを開く
    /// </summary>
    public void ShowDetails(Image img) {
        // Images that are inactive are skipped without sound.
        if (img.gameObject.activeSelf) {
            GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
            transform.parent.GetChild(1).GetChild(0).GetComponent<Image>().sprite = img.sprite;
            // The monster number comes from characters 7 to 9 of the sprite name; for example a
            // name whose characters 7 to 9 are "012" gives 12. A shorter name makes Substring
            // throw, and non-digits make int.Parse throw.
            transform.parent.GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = MagiNumberSetting.MonstorName(int.Parse(img.sprite.name.Substring(7, 3)));
            DetailFlg = true;
        }
    }
}
