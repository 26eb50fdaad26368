using UnityEngine;

public class Cursor : MonoBehaviour
{
    private SpriteRenderer rend;
    private int Layermask;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        Layermask = LayerMask.GetMask("Road");
    }

    // Update is called once per frame
    void Update()
    {
        Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Only the Road layer counts. Off-road the marker hides, but Player still aims at its last
        // position.
        if (Physics.Raycast(cameraRay, out var hit, 1000f, Layermask))
        {
            var p = hit.point;
            // Lifted 0.1 above the hit so the sprite sits just over the surface.
            transform.position = new Vector3(p.x, p.y + 0.1f, p.z);
            rend.enabled = true;
        }
        else
        {
            rend.enabled = false;
        }
    }
}
