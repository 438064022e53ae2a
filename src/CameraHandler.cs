/*
 * Eases the camera's x toward cameraTarget, keeping its own y and z.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
    public bool FollowEnabled = true;
    public GameObject cameraTarget;

    public static CameraHandler Instance;

    // Use this for initialization
    void Start()
    {
        if (Instance == null)
            Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (FollowEnabled)
            FollowTarget();
    }

    public void FollowTarget()
    {
        // Closes 2*deltaTime of the gap per frame, about 3% at 60 fps; when timeScale is 0 the
        // camera holds still.
        transform.position = Vector3.Lerp(transform.position, new Vector3
        (
            cameraTarget.transform.position.x,
            transform.position.y,
            transform.position.z
        ),
            2 * Time.deltaTime);
    }
}
