using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    private Player player;
    private Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        // The offset is taken once from scene placement, so the camera keeps that relative
        // position.
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
