/*
 * Serializable data for one moving cloud, its follower and starting position.
 */
using UnityEngine;

[System.Serializable]
public class Cloud
{
    // Properties
    public float m_MoveSpeed;

    public GameObject m_Cloud;
    public GameObject m_CloudFollower;
    public Vector3 m_OriginalLocalPos;
}
