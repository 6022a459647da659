/*
 * Moves this object onto the player's x and y after all Updates, keeping its own z.
 */
using UnityEngine;

public class PlayerFollow : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
