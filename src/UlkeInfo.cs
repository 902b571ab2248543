/*
 * Asset made from the Create menu under "Ulke", holding two string arrays with no logic of its
 * own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ulke")]
public class UlkeInfo : ScriptableObject
{
    public string[] name;
    public string[] spriteName;
}
