/*
 * Fades the game-over panel in from its current alpha, then freezes game time once the panel is
 * fully opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOveMenuScript : MonoBehaviour {
    public CanvasGroup GameOverMenuUI;
    public float fadeSpeed = 1f;

    void Start ()
    {
        StartCoroutine(FadeIn());
    }
    IEnumerator FadeIn()
    {
        while (GameOverMenuUI.alpha < 1)
        {
            // At fadeSpeed 1, a fade starting from alpha 0 takes one second of scaled time.
            GameOverMenuUI.alpha = Mathf.MoveTowards(GameOverMenuUI.alpha, 1, fadeSpeed * Time.deltaTime);
            if (GameOverMenuUI.alpha >= 1)
            {
                Time.timeScale = 0;
            }
            yield return null;
        }
    }
}
