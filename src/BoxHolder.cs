using UnityEngine;

public class BoxHolder : MonoBehaviour
{
    /// <summary>
    /// ResetBoxes reads these by child index, so keep one entry per child, in child order.
    /// </summary>
    public Vector3[] BoxPositions;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
