/*
 * Waits two seconds in a coroutine started from Start, then loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class SplashLoading : MonoBehaviour {

	void Start () {
		StartCoroutine(LoadingGame());
	}

    IEnumerator LoadingGame()
    {
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene("Menu");
    }
}
