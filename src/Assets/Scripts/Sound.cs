using UnityEngine;

public class Sound : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
    {
    }
    void Update()
    {
        
    }
}
