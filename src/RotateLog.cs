using UnityEngine;

/// <summary>
/// This is a visual part of the example
/// </summary>
public class RotateLog : MonoBehaviour
{
    Vector3 angle;

    // Use this for initialization
    void Start()
    {
        angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // 100 degrees per second about Y, so one turn takes 3.6 s.
        angle.y += Time.deltaTime * 100;
        transform.eulerAngles = angle;
    }

}
