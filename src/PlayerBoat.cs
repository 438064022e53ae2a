/*
 * Pushes the player's boat by horizontal input in physics steps once controls are enabled, and
 * reports its tilt through two angle checks.
 */
using UnityEngine;

public class PlayerBoat : MonoBehaviour
{
    public static PlayerBoat Instance { get; set; }

    public float movementForce = 1f;
    public bool rotationRestoreEnabled = false;
    public bool outOfControl = false;

    private float rigidBodyMass;
    private Rigidbody2D rigidBody2D;

    private bool balancing = false;
    private bool controller = false;

    public bool touchingObstacleWave = false;

    // Use this for initialization
    private void Start()
    {
        if (Instance == null)
            Instance = this;

        rigidBody2D = GetComponent<Rigidbody2D>();
        rigidBodyMass = rigidBody2D.mass;
    }

    private void FixedUpdate()
    {
        ProcessPlayerInput();
    }

    public void ProcessPlayerInput()
    {
        if (!controller)
            return;

        float input = Input.GetAxis("Horizontal");
        // Force is scaled by mass, so the resulting acceleration is input times movementForce
        // whatever the mass.
        Vector3 horizontalVector = new Vector3(input * movementForce * rigidBodyMass, 0, 0);

        // While a wave obstacle holds the boat, velocity is set directly, 3 units per second at
        // full input, instead of pushing with force.
        if (touchingObstacleWave)
        {
            rigidBody2D.velocity = Vector2.right * input * 3;
        }
        else
            rigidBody2D.AddForce(horizontalVector);
    }

    public bool OutOfBalance()
    {
        // eulerAngles.z runs 0 to 360, so this is true at 45 degrees of tilt or more either way;
        // 90 counts, 340 does not.
        return
            this.transform.rotation.eulerAngles.z >= 45 &&
            this.transform.rotation.eulerAngles.z <= 315;
    }

    public bool LowBalance()
    {
        this.rotationRestoreEnabled = false;
        return
            this.transform.rotation.eulerAngles.z <= 30 ||
            this.transform.rotation.eulerAngles.z >= 330;
    }



    public void EnableControllers(bool value)
    {
        this.controller = value;
    }
}
