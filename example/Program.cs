/*
 * Plays one scripted round in the console: three menu frames, Play, then frames of 1/60 s with the
 * steering axis held right until the boat reaches the finish, where it sends the finish message,
 * resets and exits. The stub has no contacts, so the loop fakes them. It carries boxes aboard with
 * the boat, tips one box off at x 30, and sends wave stay and exit messages by comparing x
 * positions. It prints state only when something changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: plays one round of the scene on frames of 1/60 s, feeding the input and
/// sending the collision messages that the engine's physics would, and prints each step.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 60;

    public static void Main()
    {
        // Building the scene clears the stub's static world, so nothing from an earlier run
        // carries over.
        BoatScene scene = new BoatScene();
        Transform boat = scene.Boat.transform;
        Transform boxes = scene.Game.BoxHolder.transform;
        Transform waves = scene.Spawner.transform;
        // One collision object holding the boat's collider is reused for every message, so each
        // receiver sees the boat's GameObject, which is tagged Player.
        Collision2D boatCollision = new Collision2D(scene.BoatCollider);
        // Waves the boat is on now; membership decides whether a wave gets a stay message or,
        // once, an exit message.
        List<Transform> touchedWaves = new List<Transform>();
        int waveCount = 0;
        // Starts at 3, the boxes the scene makes; each frame compares against it to report losses.
        int boxCount = boxes.childCount;
        Transform tippedBox = scene.Boxes[1].transform;

        for (int i = 0; i < 3; i++)
        {
            Engine.RunFrame(FrameTime);
        }
        Console.WriteLine("Menu: timeScale " + Time.timeScale + ", boat at " + boat.position + ", boxes " + boxCount);

        // What the menu's Play button does.
        scene.PlayButton.OnPlay();
        scene.Game.StartGame();
        // Held at full right for the whole run; nothing releases it.
        Input.SetAxis("Horizontal", 1);
        Console.WriteLine("Play: timeScale " + Time.timeScale + ", menu shown " + scene.Game.MainMenuPanel.activeSelf);

        // The stub sets this flag only in Application.Quit.
        while (!Application.quitCalled)
        {
            // The boxes still aboard ride with the boat.
            foreach (Transform box in boxes)
            {
                // A box above y 0 counts as aboard; the stub has no contacts to carry it, so each
                // frame it gets the boat's velocity.
                if (box.position.y > 0)
                    box.GetComponent<Rigidbody2D>().velocity = scene.BoatBody.velocity;
            }
            // Halfway, one box slides off; its sound starts in the frame that follows.
            bool tipping = boat.position.x >= 30 && tippedBox.position.y > 0;
            if (tipping)
                tippedBox.position = new Vector3(tippedBox.position.x, -1, 0);
            Engine.RunFrame(FrameTime);
            if (tipping)
            {
                AudioSource sound = tippedBox.GetComponent<AudioSource>();
                Console.WriteLine(tippedBox.gameObject.name + " slid off at " + tippedBox.position + ", " + sound.clip.name + " playing " + sound.isPlaying);
            }

            // Prints only when the spawner's child count changes, so each spawn and each removal
            // shows once.
            if (waves.childCount != waveCount)
            {
                waveCount = waves.childCount;
                Console.WriteLine("Waves alive: " + waveCount + " at time " + Time.time);
            }
            foreach (Transform wave in waves)
            {
                // Contact is faked by x distance: a wave at x 20 touches a boat anywhere from 18
                // to 22.
                if (Math.Abs(boat.position.x - wave.position.x) <= BoatScene.WaveHalfWidth)
                {
                    if (!touchedWaves.Contains(wave))
                    {
                        touchedWaves.Add(wave);
                        Console.WriteLine("On a wave at x " + wave.position.x + ", boat at x " + boat.position.x);
                    }
                    // Sent every frame while in range, as the engine repeats stay messages while
                    // contact lasts.
                    wave.gameObject.SendMessage("OnCollisionStay2D", boatCollision);
                }
                else if (touchedWaves.Remove(wave))
                {
                    // Remove returns true only for a wave that was touched, so the exit message
                    // goes once per visit. A wave removed by the spawner while touched leaves the
                    // children and never gets one.
                    wave.gameObject.SendMessage("OnCollisionExit2D", boatCollision);
                    Console.WriteLine("Off the wave: boat at x " + boat.position.x + ", velocity x " + scene.BoatBody.velocity.x);
                }
            }

            if (boxes.childCount != boxCount)
            {
                boxCount = boxes.childCount;
                Console.WriteLine("Boxes aboard: " + boxCount + " at time " + Time.time);
            }

            // The finish sits at x 60; the first frame at or past it ends the round, so the enter
            // message is sent once.
            if (boat.position.x >= scene.Finish.transform.position.x)
            {
                scene.Finish.gameObject.SendMessage("OnCollisionEnter2D", boatCollision);
                Console.WriteLine("Finish at time " + Time.time + ": " + scene.Game.scoreFieldText.text + ", timeScale " + Time.timeScale);

                // What the reset button does.
                scene.Game.ResetGame();
                // One frame lets the reset's changes, including pending destroys, take effect
                // before printing.
                Engine.RunFrame(FrameTime);
                Console.WriteLine("Reset: timeScale " + Time.timeScale + ", boat at " + boat.position + ", waves left " + waves.childCount + ", menu shown " + scene.Game.MainMenuPanel.activeSelf);

                scene.Game.ExitGame();
                Console.WriteLine("Exit: quit called " + Application.quitCalled);
            }
        }
    }
}
