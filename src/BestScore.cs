using UnityEngine;
using UnityEngine.UI;
public class BestScore : MonoBehaviour
{
    public Text highScore;
    private float scoreInt;

    private void Start()
    {
        highScore.text = PlayerPrefs.GetFloat("HighScore", 0).ToString("0");
        scoreInt = Player.playerScore;
    }
    public void Update()
     {
        if(scoreInt > PlayerPrefs.GetFloat("HighScore", 0))
        {
            PlayerPrefs.SetFloat("HighScore", scoreInt);
            highScore.text = scoreInt.ToString("0");

            Debug.Log(highScore);
        }
    }
  
}
