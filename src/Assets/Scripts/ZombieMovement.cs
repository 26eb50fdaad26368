/*
 * Chases the Player with a NavMeshAgent each frame and stops chasing once the player's lives run
 * out. Die plays the death effects, removes colliders and movement components, and destroys the
 * object five seconds later. The public culldown flag is read and cleared by
 * Player.OnTriggerEnter, which then calls StartCooldown to set it again after one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class ZombieMovement : MonoBehaviour
{
    [SerializeField] private NavMeshAgent nav;
    [SerializeField] private Player player;
    private CapsuleCollider col;
    private Animator anim;
    private AnimationContrl cont;
    private bool isDead;
    [SerializeField] private AudioClip clip;
    private AudioSource sor;

    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        player = FindObjectOfType<Player>();
        nav.updateRotation = false;
        col = GetComponent<CapsuleCollider>();
        cont = GetComponent<AnimationContrl>();
        anim = GetComponentInChildren<Animator>();
        sor=GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isDead)
            return;

        // Destroying the agent and the speed script here leaves the zombie where it stands once
        // the player is dead.
        if (player.lives<1)
        {
            Destroy(cont);
            Destroy(nav);
            isDead = true;
        }
        else
        {
            nav.SetDestination(player.transform.position);
        }

       
            // Faces the direction of travel.
            transform.rotation = Quaternion.LookRotation(nav.velocity.normalized);
        
    }

    public void Die()
    {
        if (!isDead)
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>())
            {
                p.Play();
                // Pitch is multiplied rather than set, so with several particle systems the random
                // factors stack on each other.
                sor.volume = Random.Range(0.1f, 2f)*0.003f;
                sor.pitch *= Random.Range(0.2f, 1.8f)*1.5f;
                sor.PlayOneShot(clip);
            }
            
            anim.applyRootMotion = true;
            // Setting this first makes later Die calls and Update do nothing.
            isDead = true;
            Destroy(col, 1);
            
            anim.SetTrigger("Die");
            
            Destroy(cont,1f);
            Destroy(nav,1f);
            
            StartCoroutine("WaitForDie");

            Destroy(GetComponent<SphereCollider>());
            // The new tag no longer matches the "Zombie" check in Player.OnTriggerEnter, so a
            // dying zombie cannot take lives.
            gameObject.tag = "Nope";
        }
    }

    private IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
    }

    public bool culldown = true;

    private IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(1f);
        culldown = true;
    }

    public void StartCooldown()
    {
        StartCoroutine("Cooldown");
    }
}
