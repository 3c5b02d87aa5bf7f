using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroyPar : MonoBehaviour {

    ParticleSystem particle;

	// Use this for initialization
	void Start () {
        particle = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!particle.isPlaying)
        {
            // Called every frame once stopped; the first coroutine to finish destroys the object.
            StartCoroutine(Destroy());
        }
	}

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }
}
