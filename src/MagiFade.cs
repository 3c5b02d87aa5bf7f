/*
 * Decides on FadeIn whether to run the first-time tutorial. If the "Tutorial" pref is missing or
 * below 1, it sets controller state 1 and steps through the tutorial on taps in Update. It then
 * saves the pref, sets state 0 and destroys itself; otherwise it is destroyed at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiFade : MonoBehaviour {

    bool TutorialFlg;
    int Step;

    public GameObject GameCtrl;
    public Sprite Tut2;

    void Update()
    {
        // Each tap advances one step. Step 0 swaps child 0's image to Tut2, step 1 replaces child
        // 0 with child 1, and step 2 finishes the tutorial.
        if (TutorialFlg && Input.GetButtonDown("Fire1"))
        {
            switch (Step)
            {
                case 0:
                    transform.GetChild(0).GetComponent<Image>().sprite = Tut2;
                    Step++;
                    break;
                case 1:
                    transform.GetChild(0).gameObject.SetActive(false);
                    transform.GetChild(1).gameObject.SetActive(true);
                    Step++;
                    break;
                case 2:
                    PlayerPrefs.SetInt("Tutorial", 1);
                    GameCtrl.GetComponent<MagiGameController>().ChangeState(0);
                    Destroy(gameObject);
                    break;
            }
        }
    }

    public void FadeIn()
    {
        if(!PlayerPrefs.HasKey("Tutorial") || PlayerPrefs.GetInt("Tutorial") < 1)
        {
            TutorialFlg = true;
            GetComponent<Animator>().SetBool("Tutorial", true);
            GameCtrl.GetComponent<MagiGameController>().ChangeState(1);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
