/*
 * Points this object's Revolution at its child named Center on wake.
 */
using UnityEngine;

public class PlanetBlockBase : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Revolution>().center = transform.Find("Center");
    }
}
