using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The hunt scene as the editor would build it: the objects, their components and what the
/// inspector sets on them. The player starts far off; the waypoints ring the deer.
/// </summary>
public class HuntScene {

    public GameObject Player;
    public DeerAi Deer;
    public DinoAi Dino;
    public GameMaster Master;
    public ScoreManager Score;
    public Animation PainEffect;

    public HuntScene()
    {
        Engine.Clear();
        Player = new GameObject("Player") { tag = "Player" };
        Player.transform.position = new Vector3(0, 0, -200);
        for (int i = 0; i < 20; i++)
        {
            double angle = i * Math.PI / 10;
            new GameObject("Waypoint" + (i + 1)).transform.position = new Vector3(5 * (float)Math.Cos(angle), 0, 5 * (float)Math.Sin(angle));
        }

        GameObject manager = new GameObject("GameManager");
        Master = manager.AddComponent<GameMaster>();
        Master.totalEnemy = 2;
        Score = manager.AddComponent<ScoreManager>();

        GameObject pain = new GameObject("PainEffect");
        pain.AddComponent<bloodFind>();
        PainEffect = pain.AddComponent<Animation>();

        GameObject deer = new GameObject("Deer");
        deer.AddComponent<NavMeshAgent>();
        deer.AddComponent<Rigidbody>();
        Deer = deer.AddComponent<DeerAi>();
        Deer.anim = deer.AddComponent<Animation>();

        GameObject dino = new GameObject("Dino");
        dino.transform.position = new Vector3(0, 0, 100);
        dino.AddComponent<NavMeshAgent>();
        dino.AddComponent<Animator>();
        dino.AddComponent<AudioSource>();
        dino.AddComponent<Rigidbody>();
        Dino = dino.AddComponent<DinoAi>();
        Dino.Attacksound = new AudioClip { name = "dino roar" };

        PlayerPrefs.SetString("SoundOn", "True");
    }

    /// <summary>Puts the player the given distance from the animal, on the side away from the dino's start.</summary>
    public void PlayerNear(MonoBehaviour animal, float distance)
    {
        Player.transform.position = animal.transform.position + new Vector3(0, 0, -distance);
    }
}
