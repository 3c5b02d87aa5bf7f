/*
 * Fills a scroll view with monster buttons at Start, built from the Content template, for i from 2
 * to count. In trade mode, Content itself becomes the entry for i == 2 and the rest are clones.
 * Each trade entry shows TradeRate[i-1], with the monster image if it has been discovered or
 * UnknownTx if not. Two invisible spacers follow, and the scroll is shifted toward
 * LastTradeNumber. Outside trade mode, every entry is a new clone labelled "Lv." plus i, and
 * Content is left unchanged. A count below 2 builds nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class MagiButtonLayout : MonoBehaviour {

    public GameObject Content;
    public Transform Viewport;
    public Sprite UnknownTx;
    /// <summary>
    /// The highest number listed; the loop starts at 2.
    /// </summary>
    public int count;
    public bool isTrade;

    void Start()
    {
        StringBuilder customSB = new StringBuilder();

        //個数が2以上の時に実行される
        for (int i = 2; i <= count;i++)
        {
            //交換所から来ている場合
            if(isTrade)
            {
                //モンスターが発見されているなら
                if(PlayerPrefs.GetInt("MaxLevel") - 3 >= i)
                {
                    GameObject cl = null;

                    //一個目(クローン元）
                    if(i ==2)
                    {
                        cl = Content;
                    }
                    //クローンを生成してそれに付与
                    else
                    {
                        // Clones copy Content as it was left at i == 2. Because discovery is
                        // decided by i <= MaxLevel - 3, once an entry is undiscovered every later
                        // entry is too.
                        cl = Instantiate(Content, Viewport);
                    }
                    //モンスターの画像に変更
                    cl.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(
                        MagiNumberSetting.MonstersPath(i));
                    //今回の交換の値段を表示
                    customSB.Append(string.Format("{0:#,#}",MagiNumberSetting.TradeRate[i-1]));
                    cl.transform.GetChild(1).GetComponent<Text>().text = customSB.ToString();
                    // Resetting Length clears the builder so it can be reused for the next entry.
                    customSB.Length = 0;
                }
                //モンスターが未発見の場合
                else
                {
                    GameObject cl = null;

                    if (i == 2)
                    {
                        cl = Content;
                    }
                    else
                    {
                        cl = Instantiate(Content, Viewport);
                    }
                    cl.GetComponent<Image>().sprite = UnknownTx;
                    cl.transform.GetChild(0).gameObject.SetActive(false);
                    customSB.Append(string.Format("{0:#,#}", MagiNumberSetting.TradeRate[i - 1]));
                    cl.transform.GetChild(1).GetComponent<Text>().text = customSB.ToString();
                    customSB.Length = 0;
                }

                //最後にスクロールバーでボタンが固定されるように空の予備を作る
                if( i == count)
                {
                    // The two spacers keep their layout space but have their image, icon and text
                    // turned off.
                    for (int j = 0; j < 2; j++)
                    {
                        GameObject cl = Instantiate(Content, Viewport);
                        cl.GetComponent<Image>().enabled = false;
                        cl.transform.GetChild(0).gameObject.SetActive(false);
                        cl.transform.GetChild(1).GetComponent<Text>().enabled = false;
                    }
                }

                //前回交換した番号に合わせてスクロール位置をずらす
                if (i == count && PlayerPrefs.HasKey("LastTradeNumber") && PlayerPrefs.GetInt("LastTradeNumber") > 9)
                {
                    // For example, LastTradeNumber 16 gives ceil(7 / 3) = 3, so the content moves
                    // up 3 × 4.12 = 12.36. Numbers of 9 or less leave the scroll at the top.
                    float ln = Mathf.Ceil((PlayerPrefs.GetInt("LastTradeNumber") -9) / 3.0f);
                    transform.GetChild(0).GetChild(0).localPosition += new Vector3(0f, ln * 4.12f, 0f);
                }
            }
            //交換所から来ていないなら
            else
            {
                // Outside trade mode the test uses MaxLevel directly, without the -3.
                if (PlayerPrefs.GetInt("MaxLevel") >= i)
                {
                    GameObject cl = Instantiate(Content, Viewport);
                    cl.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(i));
                    customSB.Append("Lv.");
                    customSB.Append(i.ToString());
                    cl.transform.GetChild(1).GetComponent<Text>().text = customSB.ToString();
                    customSB.Length = 0;
                }
                else
                {
                    GameObject cl = Instantiate(Content, Viewport);
                    cl.GetComponent<Image>().sprite = UnknownTx;
                    cl.transform.GetChild(0).gameObject.SetActive(false);
                    customSB.Append("Lv.");
                    customSB.Append(i.ToString());
                    cl.transform.GetChild(1).GetComponent<Text>().text = customSB.ToString();
                    customSB.Length = 0;
                }
            }
        }
    }
}
