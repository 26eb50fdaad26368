using UnityEngine;
using UnityEngine.AI;

public class AnimationContrl : MonoBehaviour
{
    private NavMeshAgent nav;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uses the agent's actual velocity, so blocked movement animates slower than the input
        // asks.
        anim.SetFloat("speed", nav.velocity.magnitude);
    }
}
