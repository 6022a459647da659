/*
 * Loads scene Level 6 when an object tagged Player or 2ndPlayer enters this trigger; both branches
 * load the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewLevel3 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            SceneManager.LoadScene("Level 6");
        }
        else if (other.CompareTag("2ndPlayer"))
        {
            SceneManager.LoadScene("Level 6");
        }
    }
}
