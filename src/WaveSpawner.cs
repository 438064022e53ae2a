/*
 * Instantiates a random wave prefab as a child every spawnDelay seconds of scaled time, spawnRange
 * ahead of the camera's x, while fewer than maximumWavesAtTime are live; the count rises on each
 * spawn and falls through NotifyWaveDestruction.
 */
using UnityEngine;

public class WaveSpawner : MonoBehaviour
{
    public GameObject[] wavePrefabs;
    public float spawnRange = 21f;
    public float spawnDelay = 5f;
    public AudioClip[] waveSounds;

    private Transform lastSpawnedWave;
    private float lastSpawnTime = 0f;
    public int maximumWavesAtTime = 4;
    private int spawnedWaves = 0;
    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        SpawnWaveLogic();
    }

    private void SpawnWaveLogic()
    {
        if (this.spawnedWaves < maximumWavesAtTime)
            if (Time.time - this.lastSpawnTime >= spawnDelay)
            {
                SpawnWave();
            }
    }

    private void SpawnWave()
    {
        int randomWave = Random.Range(0, this.wavePrefabs.Length);

        GameObject obj = Instantiate(this.wavePrefabs[randomWave], this.transform);
        // The wave needs this to report its own destruction back here.
        obj.GetComponent<WaveObstacle>().SetCreator(this);
        obj.transform.position = new Vector3(CameraHandler.Instance.transform.position.x + spawnRange
            , obj.transform.position.y, 0);

        lastSpawnTime = Time.time;
        this.spawnedWaves++;
    }

    public void NotifyWaveDestruction()
    {
        this.spawnedWaves--;
    }
}
