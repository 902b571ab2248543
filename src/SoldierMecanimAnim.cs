/*
 * Each frame copies the Horizontal and Vertical input axes into same-named Animator float
 * parameters, and keeps them in public fields.
 */
using UnityEngine;

public class SoldierMecanimAnim : MonoBehaviour
{
    private Animator anim;
    public float v;
    public float h;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");
        anim.SetFloat("Horizontal", h);
        anim.SetFloat("Vertical", v);
    }
}
