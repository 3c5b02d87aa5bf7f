/*
 * Shows the time since the Unix timestamp saved under "TimeAttack" as days, hours, minutes and
 * seconds. Both buttons play sound effect 2, and BackBt also returns to play and removes this
 * canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text;

public class MagiCongratulationsCanvas : MonoBehaviour {

    public GameObject GameCtrl;
    public Text CompTx;

    private void Awake()
    {
        CompTx.text = ResultText();
    }

    private string ResultText()
    {
        StringBuilder rt = new StringBuilder();

        //アタックタイムを求める
        int time = MagiTimer.GetUnixTime(System.DateTime.Now) - PlayerPrefs.GetInt("TimeAttack");
        //日、時、分を求める
        int day = Mathf.FloorToInt(time / 86400);
        // Integer division already floors a non-negative time. For example, 90061 s gives 1 day,
        // then 3661 s left gives 1 hour, then 1 minute, with 1 second remaining.
        int h = Mathf.FloorToInt((time - day * 86400) / 3600);
        int m = Mathf.FloorToInt((time - day * 86400 - h * 3600) / 60);
        time = time - day * 86400 - h * 3600 - m * 60;

        //テキストに流し込む
        rt.Append(day);
        rt.Append("日");
        rt.Append(h);
        rt.Append("時間");
        rt.Append(m);
        rt.Append("分");
        rt.Append(time);
        rt.Append("秒");

        return rt.ToString();
    }

    public void BackBt()
    {
        GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
        GameCtrl.GetComponent<MagiGameController>().ReturnPlay();
        Destroy(gameObject);
    }

    public void TweetSE()
    {
        GameCtrl.GetComponent<MagiGameController>().SEPlay(2);
    }
}
