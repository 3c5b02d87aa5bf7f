/*
 * Scales the screen down to at most 1600 pixels high, then loads WHmain in the background and
 * holds activation until an outro animation has started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MagiLoading : MonoBehaviour {

    void Awake() {
        // Example: 1080x2400 gives ratio 0.667 and 720x1600; shorter screens keep ratio 1.
        var ratio = 1600.0f / Screen.height;
        if (ratio > 1.0f)
        {
            ratio = 1.0f;
        }
        var width = (int)(Screen.width * ratio);
        var height = (int)(Screen.height * ratio);
        Screen.SetResolution(width, height, true, 15);
    }
    // Use this for initialization
    IEnumerator Start () {
        var sync = SceneManager.LoadSceneAsync("WHmain",LoadSceneMode.Single);
        sync.allowSceneActivation = false;

        // Progress stops at 0.9 while activation is held, so waiting for 1.0 would never end.
        while (sync.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1);
        transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("outFlg", true);
        yield return new WaitForSeconds(0.25f);
        sync.allowSceneActivation = true;
	}
}
