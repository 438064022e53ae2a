using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the game's Unity scene does: creates the objects and wires the fields that the
/// scripts name. Art and sound are blank placeholders.
/// </summary>
public class BoatScene
{
    // How far either side of a wave's x the boat touches it.
    public const float WaveHalfWidth = 2f;

    public GameManager Game;
    public PlayButtonHandler PlayButton;
    public WaveSpawner Spawner;
    public Box[] Boxes = new Box[3];
    public PlayerBoat Boat;
    public Rigidbody2D BoatBody;
    public Collider2D BoatCollider;
    public CameraHandler Camera;
    public FinalPoint Finish;
    public BackgroundWave[] Chunks = new BackgroundWave[10];
    public WaveHorizontalMovement Drift;
    public AudioManager Audio;

    public BoatScene()
    {
        // A new run of the game: a fresh world and the scripts' statics at their defaults.
        Engine.NewScene();
        GameManager.Instance = null;
        PlayerBoat.Instance = null;
        CameraHandler.Instance = null;
        PlayButtonHandler.hasPlayed = false;

        Game = new GameObject("GameManager").AddComponent<GameManager>();
        Game.ResetButton = new GameObject("ResetButton").AddComponent<Button>();
        Game.MainMenuPanel = new GameObject("MainMenuPanel");
        PlayButton = Game.MainMenuPanel.AddComponent<PlayButtonHandler>();
        PlayButton.menu = Game.MainMenuPanel;
        Game.VictoryPanel = new GameObject("VictoryPanel");
        Game.VictoryPanel.SetActive(false);
        Game.scoreFieldText = new GameObject("ScoreField").AddComponent<Text>();
        Game.scoreFieldText.transform.parent = Game.VictoryPanel.transform;

        // The wave prefab waits under an inactive holder, as an asset outside the scene.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject wave = new GameObject("Wave");
        wave.transform.parent = prefabs.transform;
        wave.AddComponent<WaveObstacle>();
        Spawner = new GameObject("WaveSpawner").AddComponent<WaveSpawner>();
        Spawner.wavePrefabs = new[] { wave };
        Game.WaveSpawner = Spawner.gameObject;
        Game.WaveSpawner.SetActive(false);

        Game.PlayerSpawnPoint = new Vector3(0, 1, 0);
        Game.BoxFallingSounds = new[] { AudioClip.Create("Splash", 22050, 1, 44100, false), AudioClip.Create("Thud", 22050, 1, 44100, false) };
        Game.BoxHolder = new GameObject("BoxHolder");
        BoxHolder holder = Game.BoxHolder.AddComponent<BoxHolder>();
        holder.BoxPositions = new[] { new Vector3(-1, 2, 0), new Vector3(0, 2, 0), new Vector3(1, 2, 0) };
        for (int i = 0; i < Boxes.Length; i++)
        {
            GameObject box = new GameObject("Box" + i);
            box.transform.parent = holder.transform;
            box.transform.position = holder.BoxPositions[i];
            box.AddComponent<Rigidbody2D>();
            box.AddComponent<AudioSource>();
            Boxes[i] = box.AddComponent<Box>();
        }

        GameObject boat = new GameObject("PlayerBoat");
        boat.tag = "Player";
        boat.transform.position = Game.PlayerSpawnPoint;
        BoatBody = boat.AddComponent<Rigidbody2D>();
        BoatBody.mass = 2;
        BoatCollider = boat.AddComponent<Collider2D>();
        Boat = boat.AddComponent<PlayerBoat>();

        Camera = new GameObject("Camera").AddComponent<CameraHandler>();
        Camera.transform.position = new Vector3(0, 0, -10);
        Camera.cameraTarget = boat;
        Finish = new GameObject("FinalPoint").AddComponent<FinalPoint>();
        Finish.transform.position = new Vector3(60, 0, 0);

        // Five fore and five back chunks, one chunk width apart around the boat.
        for (int i = 0; i < Chunks.Length; i++)
        {
            Chunks[i] = new GameObject("BackgroundWave" + i).AddComponent<BackgroundWave>();
            Chunks[i].foreWave = i < 5;
            Chunks[i].transform.position = new Vector3((i % 5 - 2) * (Chunks[i].foreWave ? 23.64f : 23.68f), 0, 0);
        }

        Drift = new GameObject("WaveHorizontalMovement").AddComponent<WaveHorizontalMovement>();
        Audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        Audio.gameObject.AddComponent<AudioSource>().enabled = false;
    }
}
