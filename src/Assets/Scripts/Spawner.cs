using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private GameObject Enemy;
    [SerializeField]private float period;
    private float TimeToSpawn;
    [SerializeField] private Player player;
    // Start is called before the first frame update
    void Start()
    {
        // The first spawn comes at a random time from 0 to period+1 seconds, so spawners are
        // staggered. After that, spawns come every period.
        TimeToSpawn = Random.Range(0, period + 1);
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        TimeToSpawn -= Time.deltaTime;

        if (TimeToSpawn <= 0)
        {
            TimeToSpawn = period;
            // The timer keeps cycling after the player dies, but nothing spawns.
            if (player.lives>=1)
            {
                Instantiate(Enemy, transform.position, Quaternion.identity);
            }
        }
    }
}
