/*
 * Fades a black overlay out over about one second of unscaled time, then disables the overlay so
 * it no longer covers the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainMenuFadein : MonoBehaviour
{
    public Image Black;
    Color color;

	void Start()
    {
        color = Black.color;
        StartCoroutine(FadeIn());

    }
    IEnumerator FadeIn()
    {
        
        while (color.a > 0)
        {
            // Unscaled time keeps the fade moving even while Time.timeScale is 0.
            color.a = Mathf.MoveTowards(color.a, 0, 1 * Time.unscaledDeltaTime);
            Black.color = color;
            if (Black.color.a <= 0)
            {
                Black.enabled = false;
            }
            yield return null;
        }
    }


}
