/*
 * Keeps the first instance alive across scene loads; any later instance destroys itself in Awake.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    static Sound instance;

    void Awake()
    {
        if (instance) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
    {
    }
    void Update()
    {
        
    }
}
