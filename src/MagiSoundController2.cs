/*
 * Like MagiSoundController but with no default seeding and no persistence: it only mirrors "BGM"
 * into this scene's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiSoundController2 : MonoBehaviour {
    void Awake () {
        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BGM");
    }
	
	void Update () {
        if (transform.GetComponent<AudioSource>().volume != PlayerPrefs.GetFloat("BGM")) {
            transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("BGM");
        }
    }
}
