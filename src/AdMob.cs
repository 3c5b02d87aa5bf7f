/*
 * Shows a bottom banner ad and a rewarded video ad through Google Mobile Ads, and passes the
 * video's outcome to MagiGameController. Start sets up the SDK, creates the banner hidden, starts
 * loading a video, and then shows the banner. The SDK callbacks only set flags. Update reads those
 * flags each frame, then calls the controller's reward or cancel method and clears them.
 * RewardShow records which reward is wanted and shows the video if it is ready. If it is not, it
 * shows LoadPnl and runs RetryCheck, which either shows the video or reports an error and sets
 * Retry_flg. Tapping the banner hides it and shows DangoBanner until
 * MagiNumberSetting.BNRebootTime seconds have passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdMob : MonoBehaviour
{
    /// <summary>
    /// Must have a MagiGameController, because every reward, cancel and error call goes through it.
    /// </summary>
    public GameObject GameCtrl;
    /// <summary>
    /// Always in the opposite state to the ad banner: BnShow deactivates it and BnHide activates
    /// it.
    /// </summary>
    public GameObject DangoBanner;
    public GameObject LoadPnl;

    public BannerView bannerView;//バナーの変数
    private AdRequest request;//リクエスト変数

    public RewardBasedVideoAd _reward;//動画バージョン
    /// <summary>
    /// These four flags are set inside SDK event handlers. Update reads and clears them, so the
    /// game reacts during its own frame loop.
    /// </summary>
    bool Rwclose_flg;//閉じたかどうか
    bool Rwreward_flg;//報酬がもらえたか
    bool Rwloaded_flg;//受け取り可能か
    bool Rwloaderr_flg;//エラーが起きたか

    /// <summary>
    /// Set by RetryCheck when a wait ends with no video loaded. The next RewardShow then takes the
    /// slower retry path.
    /// </summary>
    bool Retry_flg;//２番目以降のＡＤが読込まれていない時true

    bool BNReboot_flg;//バナー再起動フラグ
    float RebootTime;//再起動までの秒数
    /// <summary>
    /// RewardShow sets these two flags. When the video closes, they pick which controller method
    /// Update calls. If both are false, the bonus countdown path is used.
    /// </summary>
    bool isCrystal;//半重力クリスタルを使う時ON
    bool isDouble;//ポイントを２倍にする時ON

    // Use this for initialization
    void Start()
    {
        string appID = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appID);
        // Keeps this object, and the ad objects it holds, alive when a new scene loads.
        DontDestroyOnLoad(this);
        // The banner must exist before BnShow runs, because BnShow calls bannerView.Show.
        // RequestBanner leaves the banner hidden.
        RequestBanner();
        RewardAd();
        BnShow();
    }

    void Update()
    {
        if (Rwloaded_flg)
        {
            Rwloaded_flg = false;
        }

        //動画が表示された場合に実行
        if (Rwclose_flg)
        {
            if (Rwreward_flg)
            {
                if (isCrystal)
                {
                    GameCtrl.GetComponent<MagiGameController>().CrystalToMonster();
                    isCrystal = false;
                }
                else if (isDouble)
                {
                    GameCtrl.GetComponent<MagiGameController>().DoublePoint();
                    isDouble = false;
                }
                else
                {
                    GameCtrl.GetComponent<MagiGameController>().BonusCountDown();
                }
                Rwreward_flg = false;
            }
            else
            {
                if (isCrystal)
                {
                    GameCtrl.GetComponent<MagiGameController>().CancelButton();
                    isCrystal = false;
                }
                else if (isDouble)
                {
                    GameCtrl.GetComponent<MagiGameController>().DoublePointCancel();
                    isDouble = false;
                }
                else
                {
                    GameCtrl.GetComponent<MagiGameController>().CancelButton();
                }

            }
            // Starts loading the next video after every close. This later call only loads, because
            // the handlers are already attached.
            RewardAd();
            Rwclose_flg = false;
        }
        //再起動の指示が来たら
        if (BNReboot_flg)
        {
            RebootTime += Time.deltaTime;
            if (RebootTime > MagiNumberSetting.BNRebootTime)
            {
                RebootTime = 0;
                BnShow();
                BNReboot_flg = false;
            }
            else
            {
                BnHide();
            }
        }
    }

    //バナー広告のリクエスト
    public void RequestBanner()
    {
        string ad_id = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(ad_id, AdSize.Banner, AdPosition.Bottom);
        // A tap on the banner starts the hide-and-restore countdown handled in Update.
        bannerView.OnAdOpening += (object sender, EventArgs args) =>
        {
            BNReboot_flg = true;
        };
        request = new AdRequest.Builder()
            .AddTestDevice("")
            .Build();
        bannerView.LoadAd(request);
        // The banner is loaded hidden and becomes visible only through BnShow.
        bannerView.Hide();
    }

    //報酬型広告のリクエスト
    public void RewardAd()
    {
        // RewardBasedVideoAd.Instance is a shared singleton, so every call here works on the same
        // object, and the handlers are registered on the first call only.
        bool registered = _reward != null;
        _reward = RewardBasedVideoAd.Instance;

        string ad_id = "YOUR_REWARDED_AD_UNIT_ID";

        var request = new AdRequest.Builder()
            .Build();
        if (registered)
        {
            _reward.LoadAd(request, ad_id);
            return;
        }

        //イベントを登録 最後に
        //報酬もらえた
        _reward.OnAdRewarded += (object sender, Reward args) =>
        {
            Rwreward_flg = true;
        };
        //動画見終わった
        _reward.OnAdClosed += (object sender, EventArgs args) =>
        {
            Rwclose_flg = true;
        };
        //動画読込み終了
        _reward.OnAdLoaded += (object sender, EventArgs args) =>
        {
            Rwloaded_flg = true;
        };
        //動画読込みでエラー
        _reward.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
        {
            Rwloaderr_flg = true;
        };
        // The first load is issued after all four handlers are attached, so its load result
        // reaches the flags.
        _reward.LoadAd(request, ad_id);
    }

    //バナー広告の表示
    public void BnShow()
    {
        // Checking activeSelf skips a SetActive call when the object is already in the wanted
        // state.
        if (DangoBanner.activeSelf)
        {
            DangoBanner.SetActive(false);
        }
        bannerView.Show();
    }

    //バナー広告の非表示
    public void BnHide()
    {
        if (!DangoBanner.activeSelf)
        {
            DangoBanner.SetActive(true);
        }
        bannerView.Hide();
    }

    //動画を表示
    public void RewardShow(int n)
    {
        //報酬の種類を設定
        isCrystal = false;
        isDouble = false;
        // 0 means bonus countdown, 1 means crystal and 2 means double points. Any other value
        // leaves both flags false and acts like 0.
        switch (n)
        {
            case 0:
                break;
            case 1:
                isCrystal = true;
                break;
            case 2:
                isDouble = true;
                break;
        }

        //待機時間の初期値
        int waitTime = 1;

        //2番目以降のADが読み込まれていない場合
        if (Retry_flg)
        {
            // On the retry path, a fresh load is requested only if the last load reported an
            // error. The wait is 5 seconds here instead of 1. Retry_flg is cleared in both
            // branches, and RetryCheck sets it again if the video still isn't ready.
            if (_reward.IsLoaded())
            {
                Retry_flg = false;
                _reward.Show();
            }
            else {
                LoadPnl.SetActive(true);
                if (Rwloaderr_flg)
                {
                    Rwloaderr_flg = false;
                    RewardAd();
                }
                waitTime = 5;
                Retry_flg = false;
                StartCoroutine(RetryCheck(waitTime));
            }
        }
        //初回
        else
        {
            if (_reward.IsLoaded())
            {
                _reward.Show();
            }
            else
            {
                LoadPnl.SetActive(true);
                StartCoroutine(RetryCheck(waitTime));
            }
        }
    }

    //一定時間待って広告を再表示
    IEnumerator RetryCheck(int waitTime)
    {
        //指定した秒数待つ
        yield return StartCoroutine(WaitForSecondsIgnoreTimeScale(waitTime));

        // LoadPnl is hidden in both branches. The outcome is either the video or the controller's
        // error message.
        if (_reward.IsLoaded())
        {
            LoadPnl.SetActive(false);
            _reward.Show();
        }
        else
        {
            // isCrystal and isDouble stay set until the next RewardShow sets the kind.
            LoadPnl.SetActive(false);
            Retry_flg = true;
            GameCtrl.GetComponent<MagiGameController>().ErrMessage();
        }
    }

    //広告待ち
    static IEnumerator WaitForSecondsIgnoreTimeScale(float time)
    {
        // realtimeSinceStartup ignores timeScale. For example, with time 5 at 12.0 s, the loop
        // resumes at the first end of frame at or after 17.0 s.
        float targetTime = Time.realtimeSinceStartup + time;

        while (Time.realtimeSinceStartup < targetTime)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public void LinkDngy()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
    }
}
