/*
 * Displays the player's highest reached height, rounded to a whole number, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Text scoreText;
    
    private void Update()
    {
        scoreText.text = Player.playerScore.ToString("0");
    }
}
