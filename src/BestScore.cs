/*
 * Shows the saved best score and, each frame, overwrites the saved value when the score captured
 * once at Start is higher.
 */
using UnityEngine;
using UnityEngine.UI;
public class BestScore : MonoBehaviour
{
    public Text highScore;
    private float score;

    private void Start()
    {
        highScore.text = PlayerPrefs.GetFloat("HighScore", 0).ToString("0");
        score = Player.playerScore;
    }
    public void Update()
     {
        if(score > PlayerPrefs.GetFloat("HighScore", 0))
        {
            PlayerPrefs.SetFloat("HighScore", score);
            highScore.text = score.ToString("0");

            Debug.Log(highScore);
        }
    }
  
}
