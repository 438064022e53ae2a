using UnityEngine;

public class FinalPoint : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        Collider2D collider2D = col.collider;

        // Only colliders tagged Player end the round.
        if (collider2D.CompareTag("Player"))
        {
            GameManager.Instance.ShowVictoryScreen();
        }
    }
}
