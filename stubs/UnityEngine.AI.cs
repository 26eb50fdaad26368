// Plain stand-in for Unity's NavMeshAgent: it heads straight for its destination. Not Unity.
namespace UnityEngine.AI;

public class NavMeshAgent : Component
{
    public float speed = 3.5f;
    public Vector3 velocity { get => gameObject.components.Contains(this) ? field : throw new MissingReferenceException(); set; }
    public bool updatePosition = true, updateRotation = true;

    /// <summary>
    /// Sets the velocity at once, with no path or acceleration, unlike Unity's agent.
    /// </summary>
    public void SetDestination(Vector3 target)
    {
        var v = (target - transform.position) * (1 / Time.deltaTime);
        velocity = v.magnitude > speed ? v.normalized * speed : v;
    }
}
