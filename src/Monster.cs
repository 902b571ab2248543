/*
 * Drives a single monster through a string-based state machine. It patrols by cycling idle, walk,
 * search and back to idle. When CheckSight sees the object named "Player", it chases at run speed.
 * In hunt it heads to the last chase target, then searches on high alert, with wander points drawn
 * around the player instead of itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
 
public class Monster : MonoBehaviour {
  public GameObject player;
  public AudioClip[] footSounds;
  public Transform eyes;
  public AudioSource growl;
  public GameObject deathCam;
  public Transform camPos;
  public float regularSpeed;
  public float runSpeed;
  public float regularAnimSpeed;
  public float runAnimSpeed;
  public float maxNavDistance;
  
  /// <summary>
  /// Holds one of idle, walk, search, chase, hunt or kill; Update checks these in that order each
  /// frame.
  /// </summary>
  private string state = "idle";
  private bool alive = true;

  private AudioSource sound;
  private Animator anim;
  private NavMeshAgent nav;

  private float wait;
  private bool highAlert;
  /// <summary>
  /// Radius for random wander points. After a hunt it drops to 5 and grows by 5 at each idle pick.
  /// The point is drawn before the increase: picks use radii 5, 10, 15 and 20, and the fourth
  /// raises it to 25, which ends high alert. It is never restored to 50.
  /// </summary>
  private float alertless = 50f;
  private bool takipteKal = true;

  // Use this for initialization
  void Start () {
    nav = GetComponent<NavMeshAgent>();
    nav.speed = regularSpeed;
    sound = GetComponent<AudioSource>();
    anim = GetComponent<Animator>();
    anim.speed = regularAnimSpeed;
  }

  public void FootStep(int _num)
  {
    sound.clip = footSounds[_num];
    sound.Play();
  }

  public void CheckSight()
  {
    RaycastHit hit;

    if(alive == true)
    {
        // Linecast reports the first collider between the eyes and the player, so anything in
        // between blocks sight.
        if (Physics.Linecast(eyes.position, player.transform.position, out hit))
        {
            if (hit.collider.gameObject.name == "Player")
            {
                Debug.Log("Hit Player");
                // Kill is never overridden by a sighting.
                if (state != "kill")
                {
                    state = "chase";
                    nav.speed = runSpeed;
                    anim.speed = runAnimSpeed;
                    growl.pitch = 1.2f;
                    growl.Play();
                }
            }
        }
    }
    
  }

  // Update is called once per frame
  void Update () {
    // The player is spawned at run time (and again after each death): find him by his tag.
    if (player == null) {
      player = GameObject.FindGameObjectWithTag("Player");
      if (player == null) return;
    }
    Debug.DrawLine(eyes.position, player.transform.position, Color.green);
    Vector3 randPos;
    NavMeshHit navHit;
    if(alive == true)
    {
        anim.SetFloat("velocity", nav.velocity.magnitude);
        if (state == "idle")
        {
            randPos = Random.insideUnitSphere * alertless;
            // Takes the nearest NavMesh point within maxNavDistance of a random offset from the
            // monster.
            NavMesh.SamplePosition(transform.position + randPos, out navHit, maxNavDistance, NavMesh.AllAreas);
            if(highAlert == true)
            {
                // On high alert, this second sample replaces navHit, so the point is taken around
                // the player instead.
                NavMesh.SamplePosition(player.transform.position + randPos, out navHit, maxNavDistance, NavMesh.AllAreas);
                alertless += 5f;
                if(alertless > 20f)
                {
                    highAlert = false;
                    nav.speed = regularSpeed;
                    anim.speed = regularAnimSpeed;
                }
            }
            nav.SetDestination(navHit.position);
            state = "walk";
        }
    }
    
    if(state == "walk")
    {
      if(nav.remainingDistance <= nav.stoppingDistance)
      {
        // remainingDistance is not reliable while the path is still being computed, so arrival
        // counts only once pathPending is false.
        if(!nav.pathPending){
          state = "search";
          wait = 2f;
        }
      }
    }
    if(state == "search")
    {
        if (wait > 0f)
        {
            wait -= Time.deltaTime;
        }
        else
        {
            state = "idle";
        }
    }
    if(state == "chase")
    {
        nav.destination = player.transform.position;
        // While takipteKal is true, a chase never ends. Once it is false, a gap over 10 units
        // switches to hunt, which keeps the last destination set here.
        if(takipteKal == false)
        {
            float dist = Vector3.Distance(transform.position, player.transform.position);
            if (dist > 10)
            {
                state = "hunt";
            }
        }

    }
    if(state == "hunt")
    {
      if(nav.remainingDistance <= nav.stoppingDistance)
      {
        if(!nav.pathPending){
          state = "search";
          wait = 2f;
          highAlert = true;
          alertless = 5f;
          // On reaching the last known spot, a fresh sight check can restart the chase.
          CheckSight();
        }
      }
    }
  }
}
