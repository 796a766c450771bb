using UnityEngine;

/// <summary>
/// the black hole label on pipe road.
/// </summary>
public class BlackHolePipe : MonoBehaviour
{
    private TrailRenderer[] trailRenderers;
    private float trTime;

    void Awake()
    {
        // Points the trail's Revolution at the "Center" child so the trail circles it.
        transform.Find("Trail").GetComponent<Revolution>().center = transform.Find("Center");
    }

    // Use this for initialization
    void Start()
    {
        trailRenderers = GetComponentsInChildren<TrailRenderer>(true);
        // Keeps the first trail's length so ShowTrail can restore it; assumes there is at least
        // one TrailRenderer.
        trTime = trailRenderers[0].time;
    }

    // Update is called once per frame
    void Update()
    {
    }

    // being called by message form PipeRoadController.
    void WillMovePipe()
    {
        foreach (var render in trailRenderers)
        {
            render.enabled = false;
            render.time = 0;
        }
    }

    // being called by message form PipeRoadController.
    void DidMovePipe()
    {
        // Waits 1.5 times the trail length, e.g. 3 s for a 2 s trail, before turning trails back
        // on.
        Invoke("ShowTrail", trTime*1.5f);
    }

    void ShowTrail()
    {
        foreach (var render in trailRenderers)
        {
            render.enabled = true;
            render.time = trTime;
        }
    }
}
