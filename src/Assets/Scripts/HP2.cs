/*
 * Counts hits on an enemy from triggers tagged P2Bullet; when HealthPoints reaches 0, it spawns
 * EnemyDeathSprite at its position and destroys both itself and the GreyBox object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HP2 : MonoBehaviour
{
    Rigidbody2D rb;
    public GameObject EnemyDeathSprite;
    public int HealthPoints;
    public GameObject GreyBox;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("P2Bullet"))
        {
            if (HealthPoints >=0)
                HealthPoints --; 
                
            
            // For example, 3 HP dies on the third hit, and 0 HP drops to -1 and dies on the first
            // hit.
            if (HealthPoints <=0)
            {
            Instantiate(EnemyDeathSprite, transform.position, Quaternion.identity);            
            Destroy(gameObject);
            Destroy(GreyBox);
            }

        }
    }
}
