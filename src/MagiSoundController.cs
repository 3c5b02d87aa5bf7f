/*
 * Seeds default volumes of 1 for both keys, plays background music at the "BGM" volume, and keeps
 * doing so across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiSoundController : MonoBehaviour {
    void Awake () {
        // Defaults are written only when the key is missing, so a saved setting survives restarts.
        if(!PlayerPrefs.HasKey("BGM")) {
            PlayerPrefs.SetFloat("BGM", 1);
        }
        if (!PlayerPrefs.HasKey("SE")) {
            PlayerPrefs.SetFloat("SE", 1);
        }
        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BGM");
        // Because the object persists, this Awake seeds the defaults once per run only if the
        // object is not recreated by a later scene.
        DontDestroyOnLoad(gameObject); // シーン遷移しても削除しない
    }
	
	void Update () {
        if (transform.GetComponent<AudioSource>().volume != PlayerPrefs.GetFloat("BGM")) {
            transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BGM");
        }
    }
}
