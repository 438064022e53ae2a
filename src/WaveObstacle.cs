/*
 * Moves a spawned wave left at one unit per scaled second while bobbing it under a height cap, and
 * floats the player's boat while they touch. After lifeSpan it destroys itself once sunk near a
 * point one unit below its start, reporting to the WaveSpawner set through SetCreator.
 */
using UnityEngine;

public class WaveObstacle : MonoBehaviour
{
    private WaveSpawner creator;
    private float spawnTime;
    private Vector3 bornPosition;
    private Vector3 finalPosition;

    public float maximumHeight = 0f;
    public float horizontalSpeed = 1f;
    public float verticalSpeed = 1f;
    public float horizontalDirection = 1f;
    public float lifeSpan = 15f;

    // Use this for initialization
    void Start()
    {
        spawnTime = Time.time;
        bornPosition = this.transform.position;
        finalPosition = bornPosition + new Vector3(0, -1f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        MoveVertically();
        MoveHorizontally();

        CheckIfIsToDestroy();
    }

    private void CheckIfIsToDestroy()
    {
        // For example, a wave born at y 2 is destroyed only after 15 seconds and once y is at or
        // below 1.3; until then this check repeats every frame.
        if (Time.time - spawnTime >= lifeSpan)
            if (transform.position.y <= finalPosition.y + 0.3f)
            {
                this.creator.NotifyWaveDestruction();
                Destroy(this.gameObject);
            }
    }

    private void MoveHorizontally()
    {
        this.transform.position -= new Vector3(1 * Time.deltaTime, 0, 0);
    }

    private void MoveVertically()
    {
        float maxHeight = 0.025f;
        float frequency = 1f;
        // The step follows cos(Time.time) up to 0.025 per frame; horizontalDirection flips it, and
        // steps that would lift the wave above maximumHeight are skipped.
        float variation = this.horizontalDirection * (maxHeight * Mathf.Cos(Time.time * frequency));

        if (transform.position.y + variation <= maximumHeight)
            transform.position = new Vector3(transform.position.x, transform.position.y + variation, transform.position.z);
    }

    public void SetCreator(WaveSpawner ws)
    {
        this.creator = ws;
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        var hitBody = col.gameObject.GetComponent<Rigidbody2D>();
        var player = col.gameObject.GetComponent<PlayerBoat>();

        if (hitBody != null && player != null)
        {
            // Contact makes the boat float with heavy drag, and the flag switches PlayerBoat input
            // to setting velocity directly.
            hitBody.drag = 10;
            hitBody.gravityScale = 0;
            PlayerBoat.Instance.touchingObstacleWave = true;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        var hitBody = col.gameObject.GetComponent<Rigidbody2D>();
        var player = col.gameObject.GetComponent<PlayerBoat>();

        if (hitBody != null && player != null)
        {
            // Leaving restores gravity scale 10 and no drag, and the boat keeps a sideways speed
            // equal to the current input axis.
            hitBody.drag = 0;
            hitBody.gravityScale = 10;
            PlayerBoat.Instance.touchingObstacleWave = false;
            hitBody.velocity = Input.GetAxis("Horizontal") * Vector2.right;
        }
    }
}
