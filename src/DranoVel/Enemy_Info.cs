/*
 * Holds a display name for an enemy, set in the inspector.
 */
using UnityEngine;

namespace DranoVel
{
    public class Enemy_Info : MonoBehaviour
    {
        public string enemyName;
    }
}
