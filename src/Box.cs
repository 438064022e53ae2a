using UnityEngine;

public class Box : MonoBehaviour
{
    private AudioSource audioSource;
    private bool playingSound = false;
    private float destroyTime;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // BoxFallingSounds must be non-empty, or this index is out of range.
        audioSource.clip = GameManager.Instance.BoxFallingSounds[Random.Range(0, GameManager.Instance.BoxFallingSounds.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        // Falling to y 0 or below counts as overboard. The flag makes it fire once.
        if (this.transform.position.y <= 0 && !playingSound)
        {
            playingSound = true;
            audioSource.Play();
            // Delayed so the falling sound can finish before the box goes.
            destroyTime = Time.time + audioSource.clip.length;
        }
        // Scaled time, so it waits while the game is frozen; Restore calls it off.
        if (playingSound && Time.time >= destroyTime)
            Destroy(this.gameObject);
    }

    // ResetBoxes puts the box back aboard: it stays, and can fall again.
    public void Restore()
    {
        playingSound = false;
    }

}
