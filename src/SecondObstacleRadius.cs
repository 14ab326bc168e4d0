/*
 * Once the player has touched this trigger, pulls the player toward this object at 2 units per
 * second every frame. The flag is never cleared.
 */
using UnityEngine;

public class SecondObstacleRadius : MonoBehaviour
{
    private bool CollidePlayer;
    private void Update()
    {
        if (CollidePlayer && Player.playerRB != null)
        {
            Player.playerRB.transform.position = Vector3.MoveTowards(Player.playerRB.transform.position, transform.position, 2 * Time.deltaTime);
        }

    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CollidePlayer = true;
        }
    }
}
