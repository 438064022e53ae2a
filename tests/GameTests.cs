/*
 * Checks the game's scripts through BoatScene and the stub's frame loop, with each test building
 * its own scene, which resets the static world. Play passes one menu frame and then starts a
 * round. RunFor steps whole frames by unscaled time, so it works while time is frozen, and
 * FirstWave steps until the spawner has a child. Most tests set fields or send collision messages
 * by hand where the stub lacks physics.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, run through the example's scene and the stand-in's frame loop.
/// </summary>
public class GameTests
{
    private const float FrameTime = 1f / 60;

    // A scene past its first frame on the menu, then Play as the menu's button does it.
    private static BoatScene Play()
    {
        BoatScene scene = new BoatScene();
        Engine.RunFrame(FrameTime);
        scene.PlayButton.OnPlay();
        scene.Game.StartGame();
        return scene;
    }

    /// <summary>
    /// The half-frame margin fixes the frame count: for 1 s from time 0, end is 1 - 1/120, so
    /// exactly 60 frames run even if the summed float time lands a hair under 1.
    /// </summary>
    private static void RunFor(float seconds)
    {
        float end = Time.unscaledTime + seconds - FrameTime / 2;
        while (Time.unscaledTime < end)
        {
            Engine.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// Gives up after 1000 frames, about 16.7 s; if no wave has come by then, First throws.
    /// </summary>
    private static Transform FirstWave(BoatScene scene)
    {
        for (int i = 0; i < 1000 && scene.Spawner.transform.childCount == 0; i++)
        {
            Engine.RunFrame(FrameTime);
        }
        return scene.Spawner.transform.Cast<Transform>().First();
    }

    [Fact]
    public void MenuFreezesTimeAndPlayStartsTheRound()
    {
        BoatScene scene = new BoatScene();
        Engine.RunFrame(FrameTime);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.Game.ResetButton.gameObject.activeSelf);

        // Cleared first, so the final check shows that starting play makes it interactable again.
        scene.Game.ResetButton.interactable = false;
        scene.PlayButton.OnPlay();
        scene.Game.StartGame();
        Input.SetAxis("Horizontal", 1);
        // One frame is enough for the held axis to give the boat forward speed.
        Engine.RunFrame(FrameTime);

        Assert.False(scene.Game.MainMenuPanel.activeSelf);
        Assert.True(PlayButtonHandler.hasPlayed);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.BoatBody.velocity.x > 0);
        Assert.True(scene.Spawner.gameObject.activeSelf);
        Assert.True(scene.Game.ResetButton.gameObject.activeSelf);
        Assert.True(scene.Game.ResetButton.interactable);
    }

    [Fact]
    public void SteeringPushesTheBoatAndAWaveSetsItsSpeed()
    {
        BoatScene scene = Play();
        Input.SetAxis("Horizontal", 1);
        RunFor(1);
        // The stub has no drag and the boat has mass 2; after 60 frames of steering, velocity x
        // must equal movementForce to 3 decimals.
        Assert.Equal(scene.Boat.movementForce, scene.BoatBody.velocity.x, 3);

        // The flag is set by hand instead of through a wave message; one frame later velocity x is
        // exactly 3, whatever it was before.
        scene.Boat.touchingObstacleWave = true;
        Engine.RunFrame(FrameTime);
        Assert.Equal(3, scene.BoatBody.velocity.x);
    }

    [Fact]
    public void SpawnerMakesWavesAheadOfTheCameraAfterItsDelayUpToItsCap()
    {
        BoatScene scene = Play();
        // A cap of 2 and a fixed camera at x 10 make the spawn x predictable: 10 + spawnRange.
        scene.Spawner.maximumWavesAtTime = 2;
        scene.Camera.FollowEnabled = false;
        scene.Camera.transform.position = new Vector3(10, 0, -10);
        // At 0.1 s short of the delay, no wave exists yet.
        RunFor(scene.Spawner.spawnDelay - 0.1f);
        Assert.Equal(0, scene.Spawner.transform.childCount);

        Transform wave = FirstWave(scene);
        Assert.Equal(10 + scene.Spawner.spawnRange, wave.position.x);
        Assert.Equal(scene.Spawner.wavePrefabs[0].transform.position.y, wave.position.y);
        // The third would come at 15 s; the first lives past that.
        RunFor(2 * scene.Spawner.spawnDelay + 1);
        Assert.Equal(2, scene.Spawner.transform.childCount);
    }

    [Fact]
    public void WaveDriftsBobsAndGoesOnlyOnceOldAndSunk()
    {
        BoatScene scene = Play();
        // With a cap of 1, the next wave can come only after this one is gone.
        scene.Spawner.maximumWavesAtTime = 1;
        Transform wave = FirstWave(scene);
        WaveObstacle obstacle = wave.GetComponent<WaveObstacle>();
        Vector3 born = wave.position;
        float bornAt = Time.time;
        RunFor(1);
        // One second of drift moves it 1 unit left, to 2 decimals.
        Assert.Equal(born.x - 1, wave.position.x, 2);

        // It sinks below -0.7 at 8 s and is still well up at 20 s: neither alone lets it go.
        float highest = born.y;
        // At most 3000 frames, or 50 s. The stub sets parent to null when it removes a destroyed
        // object, and that ends the loop.
        for (int i = 0; i < 3000 && wave.parent != null; i++)
        {
            Engine.RunFrame(FrameTime);
            highest = Math.Max(highest, wave.position.y);
        }
        // The peak over its whole life stays at or under maximumHeight. It left only after both
        // its lifespan and a sink of 0.7.
        Assert.True(highest <= obstacle.maximumHeight);
        Assert.True(Time.time - bornAt >= obstacle.lifeSpan);
        Assert.True(wave.position.y <= born.y - 0.7f);

        // Its slot is free again.
        Engine.RunFrame(FrameTime);
        Assert.Equal(1, scene.Spawner.transform.childCount);
    }

    [Fact]
    public void RidingAWaveTakesGravityAndDragFromTheBoat()
    {
        BoatScene scene = Play();
        GameObject wave = FirstWave(scene).gameObject;
        Collision2D boat = new Collision2D(scene.BoatCollider);
        // Sent directly with no frame between, so each check sees the state the handler leaves.
        wave.SendMessage("OnCollisionStay2D", boat);
        Assert.Equal(10, scene.BoatBody.drag);
        Assert.Equal(0, scene.BoatBody.gravityScale);
        Assert.True(scene.Boat.touchingObstacleWave);

        // The axis is set before the exit, so its effect shows at once: velocity x becomes 1 at
        // full right.
        Input.SetAxis("Horizontal", 1);
        wave.SendMessage("OnCollisionExit2D", boat);
        Assert.Equal(0, scene.BoatBody.drag);
        Assert.Equal(10, scene.BoatBody.gravityScale);
        Assert.False(scene.Boat.touchingObstacleWave);
        Assert.Equal(1, scene.BoatBody.velocity.x);
    }

    [Fact]
    public void BackgroundBobsWhileFrozenAndRecyclesChunksLeftBehind()
    {
        // No Play here, so time stays frozen on the menu.
        BoatScene scene = new BoatScene();
        // Fore chunks start at -47.28, -23.64, 0, 23.64 and 47.28; back chunks use the same steps
        // of 23.68.
        float[] startX = scene.Chunks.Select(c => c.transform.position.x).ToArray();
        Transform chunk = scene.Chunks[0].transform;
        RunFor(1);
        float y = chunk.position.y;
        Engine.RunFrame(FrameTime);
        Assert.Equal(0, Time.timeScale);
        // The bob during that frame matches cos of unscaled time even though timeScale is 0, and
        // no chunk has moved in x.
        Assert.Equal(Math.Cos(Time.unscaledTime), chunk.position.y - y, 3);
        Assert.Equal(startX, scene.Chunks.Select(c => c.transform.position.x));

        // Past one chunk width, the leftmost of each kind lands one width past the rightmost, and stays.
        float[] expected = (float[])startX.Clone();
        // Chunk 0 goes to 47.28 + 23.64 = 70.92 and chunk 5 to 47.36 + 23.68 = 71.04.
        expected[0] = startX[4] + 23.64f;
        expected[5] = startX[9] + 23.68f;
        // 23.7 is just past one width ahead of the start at 0.
        scene.Boat.transform.position = new Vector3(23.7f, 1, 0);
        RunFor(1);
        // Compared at 2 decimals because the sums are floats.
        Assert.Equal(expected.Select(x => Math.Round(x, 2)), scene.Chunks.Select(c => Math.Round(c.transform.position.x, 2)));
    }

    [Fact]
    public void DriftMovesItsObjectEveryFrameEvenWhileFrozen()
    {
        BoatScene scene = new BoatScene();
        Engine.RunFrame(FrameTime);
        float x = scene.Drift.transform.position.x;
        RunFor(10 * FrameTime);
        Assert.Equal(0, Time.timeScale);
        // Ten frames move it ten times WaveHorizontalSpeed, so the speed is per frame, not per
        // second, and frozen time does not stop it.
        Assert.Equal(x + 10 * scene.Drift.WaveHorizontalSpeed, scene.Drift.transform.position.x, 4);
    }

    [Fact]
    public void CameraFollowsTheBoatsXOnlyWhileTimeRuns()
    {
        BoatScene scene = new BoatScene();
        Engine.RunFrame(FrameTime);
        // Moved while frozen; the camera keeps x 0 through the next frame.
        scene.Boat.transform.position = new Vector3(10, 5, 0);
        Engine.RunFrame(FrameTime);
        Assert.Equal(0, scene.Camera.transform.position.x);

        scene.Game.StartGame();
        Engine.RunFrame(FrameTime);
        // The expected x, 10 * 2 / 60 = 0.3333, is one Lerp from 0 toward 10 with t of 2/60. y and
        // z do not follow the boat.
        Assert.Equal(10 * 2 * FrameTime, scene.Camera.transform.position.x, 4);
        Assert.Equal(0, scene.Camera.transform.position.y);
        Assert.Equal(-10, scene.Camera.transform.position.z);
    }

    [Fact]
    public void BoxOverboardPlaysItsSoundOnceAndGoesAfterIt()
    {
        BoatScene scene = Play();
        Transform box = scene.Boxes[1].transform;
        AudioSource sound = box.GetComponent<AudioSource>();
        // At y 0 the box already counts as fallen: one frame later its sound is playing.
        box.position = new Vector3(0, 0, 0);
        Engine.RunFrame(FrameTime);
        Assert.True(sound.isPlaying);
        Assert.Contains(sound.clip, scene.Game.BoxFallingSounds);

        // Each clip lasts 22050 / 44100 = 0.5 s. Two frames short of that the box is still a
        // child; three frames later it is gone.
        RunFor(sound.clip.length - 2 * FrameTime);
        Assert.Equal(3, scene.Game.BoxHolder.transform.childCount);
        RunFor(3 * FrameTime);
        Assert.Equal(2, scene.Game.BoxHolder.transform.childCount);
    }

    [Fact]
    public void FinishFreezesTimeAndCountsTheBoxesAboard()
    {
        BoatScene scene = Play();
        // Box 0 falls; the 1 s run outlasts its 0.5 s sound, so it is gone before the finish.
        scene.Boxes[0].transform.position = new Vector3(0, -1, 0);
        RunFor(1);
        GameObject finish = scene.Finish.gameObject;
        // A message from a box's collider leaves time running and the panel hidden; only the
        // boat's message ends the round.
        finish.SendMessage("OnCollisionEnter2D", new Collision2D(scene.Boxes[1].gameObject.AddComponent<Collider2D>()));
        Assert.Equal(1, Time.timeScale);
        Assert.False(scene.Game.VictoryPanel.activeSelf);

        finish.SendMessage("OnCollisionEnter2D", new Collision2D(scene.BoatCollider));
        Assert.Equal(0, Time.timeScale);
        Assert.True(scene.Game.VictoryPanel.activeSelf);
        Assert.False(scene.Game.ResetButton.gameObject.activeSelf);
        Assert.False(scene.Game.ResetButton.interactable);
        // Three boxes less the one that fell leaves 2.
        Assert.Equal("Boxes Collected: 2", scene.Game.scoreFieldText.text);
    }

    [Fact]
    public void ResetPutsTheRoundBackAndWavesComeAgain()
    {
        BoatScene scene = Play();
        scene.Spawner.maximumWavesAtTime = 1;
        Input.SetAxis("Horizontal", 1);
        FirstWave(scene);
        // Box 0 falls and, after the 1 s run, is gone for good.
        scene.Boxes[0].transform.position = new Vector3(0, -1, 0);
        RunFor(1);
        Transform box = scene.Boxes[2].transform;
        // Box 2 is disturbed in every way the reset should undo: inactive, moved, turned and
        // moving. The boat is turned too.
        box.gameObject.SetActive(false);
        box.position = new Vector3(5, 5, 0);
        box.rotation = Quaternion.Euler(0, 0, 90);
        box.GetComponent<Rigidbody2D>().velocity = Vector2.right;
        scene.Boat.transform.rotation = Quaternion.Euler(0, 0, 20);
        // This one falls just before the reset and is still waiting to go.
        scene.Boxes[1].transform.position = new Vector3(0, -1, 0);
        // One frame starts box 1's sound but leaves it short of removal.
        Engine.RunFrame(FrameTime);

        scene.Game.ResetGame();
        Engine.RunFrame(FrameTime);

        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, scene.Spawner.transform.childCount);
        Assert.False(scene.Spawner.gameObject.activeSelf);
        // At rest where it started, and the held input no longer moves it.
        Assert.Equal(scene.Game.PlayerSpawnPoint, scene.Boat.transform.position);
        Assert.Equal(0, scene.Boat.transform.rotation.eulerAngles.z);
        Assert.Equal(0, scene.BoatBody.velocity.x);
        // The box that fell is gone, so the others take the first positions in child order.
        Vector3[] positions = scene.Game.BoxHolder.GetComponent<BoxHolder>().BoxPositions;
        Assert.Equal(positions[0], scene.Boxes[1].transform.position);
        Assert.Equal(positions[1], box.position);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal(0, box.rotation.eulerAngles.z);
        Assert.Equal(0, box.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(scene.Game.MainMenuPanel.activeSelf);
        Assert.False(scene.Game.VictoryPanel.activeSelf);
        Assert.False(scene.Game.ResetButton.gameObject.activeSelf);

        scene.Game.StartGame();
        // After a restart, one spawn delay brings a wave again, and the holder still has two
        // boxes, so the box that the reset put back stays.
        RunFor(scene.Spawner.spawnDelay);
        Assert.Equal(1, scene.Spawner.transform.childCount);
        Assert.Equal(2, scene.Game.BoxHolder.transform.childCount);
    }

    [Fact]
    public void ExitQuitsTheApplication()
    {
        // The call alone, with no frame run, sets the quit flag.
        new BoatScene().Game.ExitGame();
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void AudioManagerTurnsOnItsSourcesOnTheFirstFrame()
    {
        BoatScene scene = new BoatScene();
        // The scene builds the source disabled; the first frame turns it on.
        Engine.RunFrame(FrameTime);
        Assert.True(scene.Audio.GetComponent<AudioSource>().enabled);
    }
}
