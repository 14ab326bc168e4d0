/*
 * Follows the player upward only, jumping to 6.5 units below the player once the player climbs
 * more than 5 above the floor.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
	public Transform player;
	
	void LateUpdate ()
    {
        if (player.position.y > transform.position.y + 5)
		{
            transform.position = new Vector3(transform.position.x, player.position.y - 6.5f, transform.position.z);
		}
	}
}
