/*
 * Owns the player's static rigidbody, power, score and position, which other scripts read. Each
 * physics step it caps power at 100, sizes the player from power, records the best height as
 * score, and ends the game once the player is 6 units below the camera.
 */
using UnityEngine;
public class Player : MonoBehaviour
{
    public static Rigidbody2D playerRB;
    public static float playerPower;
    public static float playerScore;
    private float playerHeight;
    public static Vector2 playerPosition;
    public Transform cameraPosition;

    AudioSource audioSource;
    public AudioClip audioClip1;
    void Start ()
    {
        playerRB = GetComponent<Rigidbody2D>();
        audioSource = GetComponent<AudioSource>();
        playerScore = 0;
        playerPower = 100;
	}
    void FixedUpdate ()
    {
        if (playerPower >= 100)
        {
            playerPower = 100;
        }
        //if the player is dead they are not allowed to scale//
        if (!Gamecontrol.Instance.gameHasEnded)
        {
            // Scale is 0.1 + power/1000, so 100 power gives 0.2 and 10 power gives 0.11.
            playerRB.transform.localScale = new Vector3((0.1f + (playerPower / 1000)), (0.1f + (playerPower / 1000)), (0.1f + (playerPower / 1000)));
        }
        playerPosition = playerRB.transform.position;
        scoring();
        playerDead();
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (playerRB != null)
        {
            audioSource.PlayOneShot(audioClip1);
            // Bounces only below speed 8, adding a 2.5 impulse along the current motion so that
            // fast hits get no boost.
            if (playerRB.velocity.magnitude <= 8)
            {
                playerRB.AddForce(playerRB.velocity.normalized * 2.5f, ForceMode2D.Impulse);
            }
        }
    }
    void scoring()
    {
        playerHeight = playerPosition.y;
        if(playerHeight > playerScore)
        {
            playerScore = playerHeight;
        }
    }
    void playerDead()
        {
            if(playerRB.position.y < cameraPosition.position.y - 6 )
        {
            Debug.Log("PlayerIsDead");
           FindObjectOfType<CanasScript>().retryMenu();
        }
        }
}
