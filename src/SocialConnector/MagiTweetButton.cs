/*
 * Captures a screenshot and shares it with a hashtag. A coroutine deletes the old capture and
 * requests a new one, then polls each frame for up to about 5 seconds until the file appears. If
 * no file appears, it shares text with a store link instead of the image.
 */
using SocialConnector;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SocialConnector {
    public class MagiTweetButton : MonoBehaviour {
        // キャプチャ保存時のファイル名/保存先
        private string ImgPath; // 画像パス
        private float BreakTime; // Break時間
        /// <summary>
        /// The leading slash lets this name be appended straight to persistentDataPath.
        /// </summary>
        private string FileName = "/Screenshot.png"; // ファイル名

        /// <summary>
        /// ツイートボタンが押された
        /// </summary>
        public void Tweet() {
            // A coroutine is needed because the capture file is written asynchronously and must be
            // waited for across frames.
            StartCoroutine(CaptureScreenshot());
        }

        /// <summary>
        /// キャプチャをシェア
        /// </summary>
        IEnumerator CaptureScreenshot() {
            BreakTime = 0;
            // ファイル名及び保存先
            ImgPath = Application.persistentDataPath + FileName;
            // 前回のキャプチャを消してから撮る
            if (File.Exists(ImgPath)) File.Delete(ImgPath);
            ScreenCapture.CaptureScreenshot(FileName); // キャプチャ開始

            // キャプチャが完了するまで5秒待つ
            while (!File.Exists(ImgPath)) {
                // Time is summed from deltaTime, so the 5-second limit follows game time, not
                // frame count.
                BreakTime += Time.deltaTime;
                if (BreakTime > 5) break;
                yield return new WaitForEndOfFrame();
            }

            // The file is checked again after the loop because the loop also ends on timeout.
            if (File.Exists(ImgPath)) {
                SocialConnector.Share("#魔女の館", string.Empty, ImgPath);
            } else {
                SocialConnector.Share("#魔女の館", "https://play.google.com/store/apps/developer?id=ExampleStudio", null);
            }
        }
    }
}
