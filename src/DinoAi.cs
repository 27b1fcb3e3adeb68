/*
 * Drives a dinosaur enemy on a NavMeshAgent that wanders waypoints while the player is far, chases
 * within 35 units and attacks within 10, setting an Animator integer AnimState for each mode.
 * Start caches the Animator, the player, a bloodFind object, the agent and twenty waypoints.
 * Update measures the player distance each frame and branches on BulletHit, which ApplyDamage
 * raises from 1. Once hit it chases from any range. At BulletHit 4 it dies, is destroyed after 4.4
 * seconds and reports its kill once.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class DinoAi : MonoBehaviour {

    NavMeshAgent agent;

    public Animator anim;
    public AudioClip Attacksound;
    public GameObject[] Targets;
    public GameObject targetPosition;
    public GameObject Player;
    public float PlayerDistance;
    public int timethink;
    public bool run;
    public bloodFind painEffect;
    public float Speed = 1.0f;
    public float attacktime = 15f;
    /// <summary>
    /// 1 is unhurt, 2 and 3 chase at any range, 4 is dead, so three calls to ApplyDamage kill the
    /// dinosaur.
    /// </summary>
    public int BulletHit = 1;

    int index;
    float distance;


    /// <summary>
    /// fireCounter adds up seconds, and fireDelay, set to 2.11 in Start, is the shortest gap
    /// between attacks.
    /// </summary>
    public Transform BloodSpawn; public GameObject Blood; float fireCounter; public float fireDelay; public static float health;
    bool countDeath;
    // Use this for initialization
    void Start() {

        anim = gameObject.GetComponent<Animator>();

        countDeath = true;

        fireDelay = 2.11f;
        Player = GameObject.FindGameObjectWithTag("Player");
        // The first active bloodFind found in the scene; its Animation plays on every attack.
        painEffect = FindObjectOfType<bloodFind>();
        Targets = new GameObject[20];
        for (int i = 0; i < Targets.Length; i++)
        {
            Targets[i] = GameObject.Find("Waypoint"+(i+1));
        }
        agent = GetComponent<NavMeshAgent>();
    }
    // Update is called once per frame
    void Update () {
        Player = GameObject.FindGameObjectWithTag("Player");

        fireCounter+=Time.deltaTime;
        PlayerDistance = Vector3.Distance(Player.transform.position,
              transform.position);

        if(BulletHit==1) {
            // A distance of exactly 35 or 10 matches no branch, so the agent keeps the previous
            // frame's settings.
            if (PlayerDistance > 35f)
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

                    if (distance < 2f)
                    {
                        // AnimState is 0 when stopped at a waypoint, 1 while walking, 2 while
                        // chasing and 3 while attacking.
                        anim.SetInteger("AnimState", 0);
                        agent.speed = 0f;
                        agent.SetDestination(transform.position);
                    }
                    else
                    {
                        anim.SetInteger("AnimState", 1);
                        agent.speed = 3f;
                        agent.SetDestination(targetPosition.transform.position);
                    }
                }


            }
            else if (PlayerDistance < 35f && PlayerDistance > 10f)
            {
                // The destination is set again every frame, so the chase follows the player as
                // they move.
                agent.SetDestination(Player.transform.position);
                anim.SetInteger("AnimState", 2);
                agent.speed = 6f;
            }


            else if (PlayerDistance < 10f)
            {
                agent.SetDestination(Player.transform.position);
                // Speed 0 holds it in place while the destination stays on the player, and LookAt
                // turns it to face them.
                agent.speed = 0f;
                anim.SetInteger("AnimState", 3);
                transform.LookAt(Player.transform.position);
                // fireCounter grows every frame even while wandering, so the first attack can come
                // at once; after that, attacks come at most every 2.11 seconds.
                if (fireCounter > fireDelay)
                {
                    // The sound plays only when the SoundOn preference string is exactly "True";
                    // the effect animation plays either way.
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
                    }
                    painEffect.GetComponent<Animation>().Play();
                    fireCounter = 0f;
                }
            }
        }


        else if (BulletHit >= 2 && BulletHit < 4)
        {
            // After a hit there is no wandering: it chases from any distance over 10 units.
            if (PlayerDistance > 10f)
            {
                agent.SetDestination(Player.transform.position);
                anim.SetInteger("AnimState", 2);
                agent.speed = 6f;
            }


            else if (PlayerDistance < 10f) {
                anim.SetInteger("AnimState", 3);
                agent.SetDestination(Player.transform.position);
                agent.speed = 0f;
                transform.LookAt(Player.transform.position);
                if (fireCounter > fireDelay)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
                    }
                    painEffect.GetComponent<Animation>().Play();
                    fireCounter = 0f;
                }
            }
        }
        else if (BulletHit >= 4) {
            agent.speed = 0f;
            // Death uses the Animator bool die, not AnimState.
            anim.SetBool("die", true);
            Destroy(gameObject, 4.4f);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            // The death branch runs every frame until the object is destroyed 4.4 seconds later;
            // countDeath keeps the count and score change to once.
            if(countDeath){
                GameObject.Find("GameManager").GetComponent<GameMaster>().totalEnemy--;
                GameObject.Find("GameManager").GetComponent<ScoreManager>().AddScore(20);
                countDeath = false;
            }
        }







    }

    public void ApplyDamage()
    {
        // The cap holds BulletHit at 4, so later hits keep it in the death branch.
        if (BulletHit < 4)
        {
            BulletHit += 1;
        }
        Debug.Log("Got hit");

    }



}
