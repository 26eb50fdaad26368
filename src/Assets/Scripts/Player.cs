/*
 * Moves the player with keyboard axes through a NavMeshAgent and, while the left mouse button is
 * held, stops it, turns it toward the cursor and fires a raycast that kills any ZombieMovement it
 * hits and draws the Shot line. Lives drop in OnTriggerEnter when a zombie touches the player with
 * its culldown flag set, and the text shows a line picked by the remaining lives. Once lives fall
 * below 1, Update calls Die on every frame and skips all input handling.
 */
using UnityEngine;
using UnityEngine.AI;
using TMPro;

public class Player : MonoBehaviour
{
    [SerializeField] private NavMeshAgent nav;
    [SerializeField] private float movespeed;
    private Cursor cursor;
    private Shot shot;
    [SerializeField] private Transform BarrelLocation;
    private Animator anim;
    public int lives;
    private AnimationContrl cont;
    [SerializeField] private TextMeshProUGUI t;
    [SerializeField] private Animator an;
    private bool died = false;
    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        nav.speed = movespeed;
        cursor = FindObjectOfType<Cursor>();
        nav.updateRotation = false;
        shot = FindObjectOfType<Shot>();
        anim = GetComponentInChildren<Animator>();
        cont = GetComponent<AnimationContrl>();
        anim.SetFloat("Alive", -1);
    }

    // Update is called once per frame
    void Update()
    {

        if (lives < 1)
        {
            Die();
            return;
        }

        if (lives == 1)
        {
            t.text = "BRAINS!!!!";
        } else if (lives == 2)
        {
            t.text = "What is going on?";
        } else if (lives == 3)
        {
            t.text = "I am ok, amn't I?";
        } else if (lives == 4)
        {
            t.text = "Am I ok?";
        } else if (lives == 5)
        {
            t.text = "I am ok";
        }
        Vector3 direction = Vector3.zero;


        // Horizontal input drives world z and vertical input drives negative world x, so movement
        // matches the camera's view rather than the world axes.
        direction.z = Input.GetAxis("Horizontal");
        direction.x = -Input.GetAxis("Vertical");


        if (!Input.GetMouseButton(0))
        {
            // Velocity is set directly, not through a destination; normalizing keeps diagonals at
            // movespeed, and with no input the zero vector stays zero, so the player stops at
            // once.
            nav.velocity = direction.normalized * movespeed;
        }

        if (Input.GetMouseButtonDown(0))
        {
            anim.SetTrigger("Fire");

            // Stops the agent from moving the transform while firing; it is turned back on when
            // the button is released.
            nav.updatePosition = false;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Skips the "Up" trigger after death so the death animation is not interrupted.
            if (!died)
            {
                anim.SetTrigger("Up");
            }

            nav.updatePosition = true;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 s = BarrelLocation.position;
            Vector3 endpos = cursor.transform.position;
            Vector3 direct = (endpos - s).normalized;
            // No layer mask is passed, so the first collider between the barrel and the cursor,
            // within 1000 units, takes the shot.
            if (Physics.Raycast(s, endpos - s, out var raycasthit, 1000f))
            {
                endpos=raycasthit.point;
                if (raycasthit.transform != null)
                {
                    var zombie = raycasthit.transform.GetComponent<ZombieMovement>();
                    if(zombie!=null)
                    zombie.Die();
                }
                else
                {
                    endpos = s + direct * 100;
                }
                
                shot.Show(s, endpos);
            }
            // The y component is dropped so the player only turns about the vertical axis.
            var dif = cursor.transform.position - transform.position;
           transform.rotation=Quaternion.LookRotation(new Vector3( dif.x,0, dif.z)) ;
        }
    }

    private void Die()
    {
        anim.applyRootMotion = false;
        anim.SetTrigger("Die");
        
        
        // Both components go after one second, which stops the speed updates and the agent
        // movement after the death animation has started.
        Destroy(cont,1f);
        Destroy(nav,1f);
        anim.SetFloat("Alive", 1);
        died = true;

    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Zombie")
        {
            // Each zombie can cost at most one life per cooldown: its flag is cleared here and set
            // again by its Cooldown coroutine one second later.
            if (other.GetComponent<ZombieMovement>().culldown)
            {
                other.GetComponent<ZombieMovement>().culldown = false;
                other.GetComponent<ZombieMovement>().StartCooldown();
                lives--;
            }
        }
    }


}
