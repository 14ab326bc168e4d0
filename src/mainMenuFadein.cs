using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainMenuFadein : MonoBehaviour
{
    public Image Black;
    Color image;

	void Start()
    {
        image = Black.color;
        StartCoroutine(FadeIn());

    }
    IEnumerator FadeIn()
    {
        
        while (image.a > 0)
        {
            image.a = Mathf.MoveTowards(image.a, 0, 1 * Time.unscaledDeltaTime);
            Black.color = image;
            if (Black.color.a <= 0)
            {
                Black.enabled = false;
            }
            yield return null;
        }
    }


}
