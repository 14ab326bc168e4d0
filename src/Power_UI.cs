/*
 * Shows the player's power, tinted from red at 0 to black at 50 and above, since Lerp clamps its t
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Power_UI : MonoBehaviour
{
    public GameObject player;
    public Text powerText;
    private float power;

	void Update ()
    {
        power = Player.playerPower;
        powerText.text = power.ToString("0");
        powerText.color = Color.Lerp(Color.red, Color.black, power / 50);
    }
}
