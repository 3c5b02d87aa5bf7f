/*
 * Keeps this object's AudioSource volume equal to the "SE" PlayerPrefs value, set in Awake and
 * re-checked in every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagiSEController : MonoBehaviour {
    void Awake () {
        // If "SE" is not yet saved, GetFloat gives 0; Update corrects the volume once
        // MagiSoundController stores its default.
        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SE");   
	}
	
	void Update () {
        if (PlayerPrefs.GetFloat("SE") != transform.GetComponent<AudioSource>().volume) {
            transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SE");
        }
    }
}
