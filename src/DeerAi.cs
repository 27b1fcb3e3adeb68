/*
 * Drives a deer that wanders between scene waypoints on a NavMeshAgent, runs as the player comes
 * closer, keeps running once hit, and dies on a second hit. Start caches the player, the agent and
 * twenty waypoints found by name. Update measures the player distance each frame and picks its
 * behaviour from BulletHit, which ApplyDamage raises from its starting value of 1. While alive,
 * timethink counts frames until a new random waypoint is chosen. At BulletHit 3 the deer plays its
 * death animation, is destroyed and reports its kill to the GameManager once.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class DeerAi : MonoBehaviour {

    NavMeshAgent agent;

    public AudioClip Attacksound;
    public GameObject[] Targets;
    public GameObject targetPosition;
    public GameObject Player;
    public float PlayerDistance;
    /// <summary>
    /// Frames left before a new random waypoint is chosen; it starts at zero, so the first Update
    /// picks a target.
    /// </summary>
    public int timethink;
    public bool run;
    public Animation anim;
    public float Speed = 1.0f;
    public float attacktime = 15f;
    /// <summary>
    /// BulletHit works as a state: 1 is unhurt, 2 is fleeing, 3 is dead, so two calls to
    /// ApplyDamage kill the deer.
    /// </summary>
    public int BulletHit = 1;

    int index;
    float distance;


    public Transform BloodSpawn; public GameObject Blood; float fireCounter; public float fireDelay; public static float health;
    bool countDeath;
    // Use this for initialization
    void Start() {

        countDeath = true;

        fireDelay = 2.11f;
        Player = GameObject.FindGameObjectWithTag("Player");
        // Slots are filled from objects named Waypoint1 to Waypoint20, and any picked slot is
        // dereferenced in Update, so all twenty must exist in the scene.
        Targets = new GameObject[20];
        for (int i = 0; i < Targets.Length; i++)
        {
            Targets[i] = GameObject.Find("Waypoint"+(i+1));
        }
        agent = GetComponent<NavMeshAgent>();
    }
    // Update is called once per frame
    void Update ()
    {
        // The lookup is repeated every frame, so the distance follows whichever object carries the
        // Player tag now.
        Player = GameObject.FindGameObjectWithTag("Player");

        fireCounter+=Time.deltaTime;
        PlayerDistance = Vector3.Distance(Player.transform.position,
              transform.position);

        if(BulletHit==1) {
            // A distance of exactly 30 or 20 matches none of the three branches, so agent and
            // animation stay as they were for that frame.
            if (PlayerDistance > 30f)
            {
                if (timethink <= 0)
                {
                    // The integer Random.Range excludes its upper bound, giving 200 to 399 frames,
                    // about 3.3 to 6.7 seconds at 60 fps; the frame that picks a target issues no
                    // movement.
                    timethink = UnityEngine.Random.Range(200, 400);
                    index = UnityEngine.Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink--;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);

                    // Within 2 units the deer idles and targets its own position, so it stays put
                    // until timethink runs out.
                    if (distance < 2f)
                    {
                        anim.GetComponentInChildren<Animation>().CrossFade("idle", 0.5f);
                        agent.speed = 0f;
                        agent.SetDestination(transform.position);
                    }
                    else {
                        anim.GetComponentInChildren<Animation>().CrossFade("walk", 0.5f);
                        agent.speed = 3.5f;
                        agent.SetDestination(targetPosition.transform.position);
                    }
                }


            }
            else if (PlayerDistance < 30f && PlayerDistance > 20f)
            {
                if (timethink <= 0)
                {
                    timethink = UnityEngine.Random.Range(200, 400);
                    index = UnityEngine.Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink--;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);

                    anim.GetComponentInChildren<Animation>().CrossFade("run", 0.5f);
                    // Between 20 and 30 units it runs at 8.5, while under 20 units it runs at 5.5.
                    agent.speed = 8.5f;
                    agent.SetDestination(targetPosition.transform.position);
                }
            }


            else if (PlayerDistance < 20f)
            {
                if (timethink <= 0)
                {
                    timethink = UnityEngine.Random.Range(200, 400);
                    index = UnityEngine.Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink--;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);

                    anim.GetComponentInChildren<Animation>().CrossFade("run", 0.5f);
                    agent.speed = 5.5f;
                    agent.SetDestination(targetPosition.transform.position);


                }
            }


        }
        else if (BulletHit >= 2 && BulletHit < 3)
        {
            // After one hit the deer keeps running between random waypoints at speed 8, whatever
            // the player distance.
            if (timethink <= 0)
            {
                timethink = UnityEngine.Random.Range(200, 400);
                index = UnityEngine.Random.Range(0, Targets.Length);
                targetPosition = Targets[index];
            }
            else
            {
                timethink--;
                distance = Vector3.Distance(targetPosition.transform.position, transform.position);
                anim.GetComponentInChildren<Animation>().CrossFade("run", 0.5f);
                agent.speed = 8f;
                agent.SetDestination(targetPosition.transform.position);


            }
        }
        else if (BulletHit >= 3) {
            agent.speed = 0f;
            anim.GetComponentInChildren<Animation>().CrossFade("die", 0.1f);
            // This branch runs every frame, so Destroy is requested repeatedly; the first request
            // removes the object 4.4 seconds after death begins.
            Destroy(gameObject, 4.4f);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            // The death branch runs every frame until the object is destroyed 4.4 seconds later;
            // countDeath makes the enemy count and score change only once.
            if(countDeath){
                GameObject.Find("GameManager").GetComponent<GameMaster>().totalEnemy--;
                GameObject.Find("GameManager").GetComponent<ScoreManager>().AddScore(50);
                countDeath = false;
            }
        }







    }

    public void ApplyDamage()
    {
        // The cap holds BulletHit at 3, so further hits on a dying deer leave it in the death
        // branch.
        if (BulletHit < 3)
        {
            BulletHit += 1;
        }
        Debug.Log("Got hit");

    }



}
