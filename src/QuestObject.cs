/*
 * Quest asset, made from the editor's Create menu under "Quest", holding a questType selector, one
 * integer array per quest type, and a float odul.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Quest")]
public class QuestObject : ScriptableObject
{
    public QuestType questType;
    public enum QuestType
    {
        kill,
        killAtMap,
        killDouble,
        killTriple,
        win,
        winAtMap,
        headshot,
        damage          
    };
    /// <summary>
    /// Each enum member has a same-named array, but this class has no logic linking questType to
    /// which array is read.
    /// </summary>
    public int[] kill;
    public int[] killAtMap;
    public int[] killDouble;
    public int[] killTriple;
    public int[] win;
    public int[] winAtMap;
    public int[] headshot;
    public int[] damage;
    public float odul;
}
