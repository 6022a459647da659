/*
 * Loads scene Level 5 when an object tagged 2ndPlayer enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewLevel2 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("2ndPlayer"))
        {
            SceneManager.LoadScene("Level 5");
        }
    }
}
