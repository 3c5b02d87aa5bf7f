/*
 * Called when the bonus countdown ends: it starts the bonus music, turns on the controller's
 * AutoFlg, and destroys the countdown's parent object.
 */
using UnityEngine;

public class MagiCountDown : MonoBehaviour {

    public GameObject GameCtrl;

    public void BonusStart()
    {
        GameCtrl.GetComponent<MagiGameController>().BonusBGM.GetComponent<AudioSource>().Play();
        GameCtrl.GetComponent<MagiGameController>().AutoFlg = true;
        Destroy(transform.parent.gameObject);
    }
}
