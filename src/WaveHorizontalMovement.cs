using UnityEngine;

public class WaveHorizontalMovement : MonoBehaviour
{
    public float WaveHorizontalSpeed = 0.01f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a fixed distance per frame, unaffected by timeScale or frame time.
        this.transform.position += new Vector3(WaveHorizontalSpeed, 0, 0);
    }
}
