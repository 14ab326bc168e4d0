/*
 * On player contact, adds 20 power, removes this pickup, and spawns a particle effect that is
 * destroyed after five seconds.
 */
using UnityEngine;

public class firstObstacle : MonoBehaviour
{
    public GameObject firstParticle;
     private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player"))
        {
            Player.playerPower += 20;
            Destroy(gameObject);
            firstParticle = Instantiate(firstParticle, transform.position, Quaternion.identity);
            Destroy(firstParticle, 5f);
            
        }
    }
}
