using UnityEngine;

public class Shot : MonoBehaviour
{
    private LineRenderer rend;
    private bool IsVisible;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // The line survives one physics step after the last Show, then deactivates until shown
        // again.
        if (IsVisible)
        {
            IsVisible = false;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(Vector3 from, Vector3 to)
    {
        rend.SetPositions(new Vector3[] { from, to });
        IsVisible = true;
        gameObject.SetActive(true);
    }
}
