/*
 * Tests the game's scripts one behaviour at a time by driving the example's hunt scene through the
 * stub engine's frame loop. Each test places the player with PlayerNear, fires hits with
 * ApplyDamage and runs a number of frames, then reads back the agent speed, destination, animation
 * state, score and enemy count. Because the engine's object list and clock are static, the tests
 * must not run in parallel, and each starts from a new scene.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The engine's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, each through the example's hunt scene and the engine's frame loop.</summary>
public class JobTests {

    /// <summary>
    /// xUnit builds a new instance for every test, and the HuntScene constructor calls
    /// Engine.Clear, so each test starts from a fresh scene with the clock at zero.
    /// </summary>
    readonly HuntScene scene = new HuntScene();

    static void Run(int frames)
    {
        // Each frame advances engine time by 1/60 s, so Run(60) is one second, and Destroy
        // deadlines are measured on that clock.
        for (int i = 0; i < frames; i++) Engine.RunFrame(1f / 60);
    }

    static NavMeshAgent Agent(MonoBehaviour animal) => animal.GetComponent<NavMeshAgent>();

    /// <summary>Checks a dying animal 4.2 s after its last hit, then that it is gone by 4.5 s.</summary>
    void AssertDyingOnce(MonoBehaviour animal, int points)
    {
        Assert.Equal(0f, Agent(animal).speed);
        Assert.True(animal.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, scene.Master.totalEnemy);
        Assert.Equal(points, scene.Score.score);
        Assert.NotNull(GameObject.Find(animal.gameObject.name));

        // Nineteen frames is about 0.32 s, so the object must be removed within that window after
        // the checks above.
        Run(19);
        Assert.Null(GameObject.Find(animal.gameObject.name));
    }

    [Fact]
    public void DeerWandersToAWaypointAndIdlesThere()
    {
        Run(2);
        Assert.StartsWith("Waypoint", scene.Deer.targetPosition.name);
        Assert.True(scene.Deer.anim.IsPlaying("walk"));
        Assert.Equal(3.5f, Agent(scene.Deer).speed);
        Assert.Equal(scene.Deer.targetPosition.transform.position, Agent(scene.Deer).destination);

        // The deer starts at the origin and its waypoint is 5 units out. At speed 3.5 it arrives
        // after about 1.43 s, or 86 frames, so 150 frames leave time for it to settle into idle.
        Run(150);
        Assert.True(scene.Deer.anim.IsPlaying("idle"));
        Assert.Equal(0f, Agent(scene.Deer).speed);
    }

    [Fact]
    public void DeerFleesFasterFartherOut()
    {
        // This puts the player 25 units behind the deer on the z axis.
        scene.PlayerNear(scene.Deer, 25);
        Run(2);
        Assert.True(scene.Deer.anim.IsPlaying("run"));
        Assert.Equal(8.5f, Agent(scene.Deer).speed);

        scene.PlayerNear(scene.Deer, 10);
        Run(1);
        Assert.Equal(5.5f, Agent(scene.Deer).speed);
    }

    [Fact]
    public void DeerRunsWhenShotAndDiesOnTheSecondHit()
    {
        scene.Deer.ApplyDamage();
        Run(2);
        Assert.True(scene.Deer.anim.IsPlaying("run"));
        Assert.Equal(8f, Agent(scene.Deer).speed);

        scene.Deer.ApplyDamage();
        Run(250);
        scene.Deer.ApplyDamage();
        Run(1);
        Assert.Equal(3, scene.Deer.BulletHit);
        Assert.True(scene.Deer.anim.IsPlaying("die"));
        AssertDyingOnce(scene.Deer, 50);
    }

    [Fact]
    public void DinoWandersToAWaypointAndIdlesThere()
    {
        Run(2);
        Assert.Equal(1, scene.Dino.anim.GetInteger("AnimState"));
        Assert.Equal(3f, Agent(scene.Dino).speed);
        Assert.Equal(scene.Dino.targetPosition.transform.position, Agent(scene.Dino).destination);

        // The dino starts 100 units out, about 32 s away at speed 3. Moving it onto its waypoint
        // makes it arrive on the next frame.
        scene.Dino.transform.position = scene.Dino.targetPosition.transform.position;
        Run(1);
        Assert.Equal(0, scene.Dino.anim.GetInteger("AnimState"));
        Assert.Equal(0f, Agent(scene.Dino).speed);
    }

    [Fact]
    public void DinoChargesThePlayer()
    {
        scene.PlayerNear(scene.Dino, 20);
        Run(1);
        Assert.Equal(2, scene.Dino.anim.GetInteger("AnimState"));
        Assert.Equal(6f, Agent(scene.Dino).speed);
        Assert.Equal(scene.Player.transform.position, Agent(scene.Dino).destination);
    }

    [Fact]
    public void DinoAttacksAndRoarsOnlyWithSoundOn()
    {
        StringWriter output = new StringWriter();
        // The stub AudioSource prints a line naming the clip. Splitting the captured output on
        // "dino roar" and subtracting one counts the roars.
        Console.SetOut(output);
        scene.PlayerNear(scene.Dino, 5);
        Run(1);
        Assert.Equal(3, scene.Dino.anim.GetInteger("AnimState"));
        Assert.Equal(0f, Agent(scene.Dino).speed);
        // The dino is at z 100 and the player at z 95, so LookAt gives (95 - 100) / 5 = -1 on z.
        Assert.Equal(new Vector3(0, 0, -1), scene.Dino.transform.forward);
        Assert.False(scene.PainEffect.isPlaying);

        Run(299);
        Assert.True(scene.PainEffect.isPlaying);
        Assert.Equal(2, output.ToString().Split("dino roar").Length - 1);

        // The roar count must not grow over these ten seconds, so "true" in lower case and the
        // empty string both leave the sound off. Only the exact string the scene stores lets it
        // play.
        foreach (string soundOn in new[] { "true", "" })
        {
            PlayerPrefs.SetString("SoundOn", soundOn);
            Run(300);
        }
        Assert.Equal(2, output.ToString().Split("dino roar").Length - 1);
    }

    [Fact]
    public void DinoChasesWhenShotAndDiesOnTheThirdHit()
    {
        // At 50 units the dino is beyond the 20 units that made it charge in the test above, so
        // its chase here comes from the hit alone.
        scene.PlayerNear(scene.Dino, 50);
        scene.Dino.ApplyDamage();
        Run(1);
        Assert.Equal(2, scene.Dino.anim.GetInteger("AnimState"));
        Assert.Equal(scene.Player.transform.position, Agent(scene.Dino).destination);

        scene.Dino.ApplyDamage();
        scene.Dino.ApplyDamage();
        Run(250);
        scene.Dino.ApplyDamage();
        Run(1);
        Assert.Equal(4, scene.Dino.BulletHit);
        Assert.True(scene.Dino.anim.GetBool("die"));
        AssertDyingOnce(scene.Dino, 20);
    }
}
