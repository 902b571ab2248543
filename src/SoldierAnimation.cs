using UnityEngine;

/// <summary>
/// Drives the soldier model's Animator from how the soldier moves (a bot moves by its NavMeshAgent,
/// a remote player by the network): "Horizontal" and "Vertical" are its speed sideways and forward
/// as a share of runSpeed, as SoldierMecanimAnim sets them from the input for the player.
/// </summary>
public class SoldierAnimation : MonoBehaviour
{
    public Animator anim;
    public float runSpeed = 5;
    private Vector3 sonPozisyon;

    void Start()
    {
        if (anim == null)
            anim = GetComponent<Animator>();
        sonPozisyon = transform.position;
    }

    void Update()
    {
        if (Time.deltaTime <= 0)
            return;
        Vector3 hiz = transform.InverseTransformDirection((transform.position - sonPozisyon) / Time.deltaTime);
        sonPozisyon = transform.position;
        anim.SetFloat("Horizontal", Mathf.Clamp(hiz.x / runSpeed, -1, 1));
        anim.SetFloat("Vertical", Mathf.Clamp(hiz.z / runSpeed, -1, 1));
    }
}
