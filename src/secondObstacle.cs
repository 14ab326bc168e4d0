/*
 * Once touched, drags the player to this object at 30 units per second and shrinks it by 0.4 per
 * second. It ends the game on contact and destroys the player once its scale reaches zero.
 */
using UnityEngine;
 
public class secondObstacle : MonoBehaviour
{
    private bool CollidePlayer;

    private void Update()
    {
        if(CollidePlayer && Player.playerRB != null)
        {
            Player.playerRB.transform.position = Vector3.MoveTowards(Player.playerRB.transform.position, transform.position, 30 * Time.deltaTime);

            // The shrinking holds because retryMenu has set gameHasEnded, which stops Player from
            // resizing itself from power.
            if (Player.playerRB.transform.localScale.y > 0)
            {
                //become smaller.//
                Player.playerRB.transform.localScale -= new Vector3(0.4f, 0.4f, 0.4f) * Time.deltaTime;
            }
        }
        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            CollidePlayer = true;
            Debug.Log("PlayerCollided");
            Player.playerRB.velocity = Vector3.zero;
            Player.playerRB.gravityScale = 0;
            if(Player.playerRB.transform.localScale.x <= 0)
            {
                Destroy(Player.playerRB.gameObject);
            }
            FindObjectOfType<CanasScript>().retryMenu();
        }
    }
}
