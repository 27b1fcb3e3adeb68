// Runs the hunt: does the engine's part for the hunt scene, 60 frames a second, and plays the player's
// part in beats. It prints a line, with the time, whenever an animal's animation, agent speed or hit
// count changes, and whenever the score or the enemy count changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

HuntScene scene = new HuntScene();
Dictionary<string, string> shown = new Dictionary<string, string>();
int frames = 0;

void Show(string what, string state)
{
    if (shown.GetValueOrDefault(what) == state) return;
    shown[what] = state;
    Console.WriteLine($"{frames / 60f,6:F2}s {what}: {state}");
}

string Animal(MonoBehaviour animal, string animation, int hits) =>
    GameObject.Find(animal.gameObject.name) == null ? "gone"
        : $"{animation}, speed {animal.GetComponent<NavMeshAgent>().speed}, hits {hits}";

void Run(float seconds, string beat)
{
    Console.WriteLine(beat);
    for (int end = frames + (int)(seconds * 60); frames < end; )
    {
        Engine.RunFrame(1f / 60);
        frames++;
        string clip = new[] { "idle", "walk", "run", "die" }.FirstOrDefault(scene.Deer.anim.IsPlaying) ?? "still";
        Show("deer", Animal(scene.Deer, clip, scene.Deer.BulletHit));
        Animator dino = scene.Dino.anim;
        Show("dino", Animal(scene.Dino, $"AnimState {dino.GetInteger("AnimState")}, die {dino.GetBool("die")}", scene.Dino.BulletHit));
        Show("pain effect", scene.PainEffect.isPlaying ? "playing" : "still");
        Show("score", scene.Score.score.ToString());
        Show("enemies left", scene.Master.totalEnemy.ToString());
    }
}

Run(10, "== The player stands far off while both animals wander.");
scene.PlayerNear(scene.Deer, 25);
Run(2, "== The player comes 25 units from the deer.");
scene.PlayerNear(scene.Deer, 12);
Run(2, "== The player comes 12 units from the deer.");
scene.Deer.ApplyDamage();
Run(2, "== The player shoots the deer.");
scene.Deer.ApplyDamage();
scene.Player.transform.position = new Vector3(0, 0, -200);
Run(25, "== The player shoots the deer again and waits far off for the dino.");
scene.PlayerNear(scene.Dino, 25);
Run(6, "== The player comes 25 units from the dino.");
scene.Dino.ApplyDamage();
scene.PlayerNear(scene.Dino, 60);
Run(2, "== The player shoots the dino and steps 60 units back.");
scene.Dino.ApplyDamage();
scene.Dino.ApplyDamage();
Run(5, "== The player shoots the dino twice more.");
Console.WriteLine($"Score {scene.Score.score}, enemies left {scene.Master.totalEnemy}.");
