/*
 * Per-character record of team, name, network ID, kills, deaths and country.
 */
using UnityEngine;
using DranoVel;

public class PlayerNetworkInfo : MonoBehaviour
{
    
    public int teamID;
    public string playerName;
    public int playerID;
    public int killCount;
    public int deathCount;
    public int countryID;

	// Use this for initialization
	void Start ()
    {
	
	}
}
