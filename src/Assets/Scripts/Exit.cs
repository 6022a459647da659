using UnityEngine;
using UnityEngine.SceneManagement;

public class Exit : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Application.Quit is ignored in the editor, so this only closes built players.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
}
