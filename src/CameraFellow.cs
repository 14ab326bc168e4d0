/*
 * Moves the camera up to the player's height in LateUpdate and never down, so the view stays put
 * when the player falls.
 */
using UnityEngine;

public class CameraFellow : MonoBehaviour
{
    public Transform player;

    private void LateUpdate()
    {
        if (player != null)
        {
            if (player.position.y > transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, player.position.y, transform.position.z);
            }
        }
    }
}
