/*
 * Tracks an enemy's health and turns a lethal hit into death handling. Offline, DeductHealth
 * subtracts locally and, once per life, pays the prize, drops an item, dismembers, adds XP, raises
 * the die event and schedules deactivation. Networked, damage is sent to every client through
 * ApplyDamageRemote. Only the master client, on a live unit reaching zero, broadcasts Kill_RPC,
 * which each client runs to dismember, raise the die event and schedule the reset, while the
 * master also credits the killer. isLive keeps a single death from being handled twice.
 */
using System.Collections;
using UnityEngine;
namespace DranoVel
{
     public class Enemy_Health : MonoBehaviour {
		
        private Enemy_Master enemyMaster;
        private Enemy_Dismemberment dismemberment;
        private PlayerNetworkInfo _playerNetworkInfo;
        private Enemy_Reset enemyReset;
        
        /// <summary>
        /// Overwritten with maxHealth on every enable.
        /// </summary>
        public int enemyHealth = 1000;
        public int maxHealth;
        public int prize;

        public bool dropRandom;
        public int dropChance;

	    private int chanceInt = 0;
        private GameObject gelenObje;
        private int moneyBagChance = 0;
        private int healthKitChance = 0;
        public int unitXp;
        private int toplananXP = 0;
        private int killerTeamID;

        private string killerName;

        /// <summary>
        /// Cleared at the first lethal hit so that prize, drops and kill reports happen once per
        /// life; reset on enable.
        /// </summary>
        private bool isLive = true;


        private void OnEnable()
        {
            SetInitialReferences();
            enemyMaster.EventEnemyDeductHealth += DeductHealth;
        }

        private void OnDisable()
        {
            enemyMaster.EventEnemyDeductHealth -= DeductHealth;
        }

        private void SetInitialReferences()
        {
            isLive = true;
            // Integer roll from 0 up to dropChance minus one, made once per enable; DropItem maps
            // 0 to 15 to items, so with dropChance 16 each value has a 1 in 16 chance.
            chanceInt = Random.Range(0, dropChance);
            enemyHealth = maxHealth;
            enemyMaster = GetComponent<Enemy_Master>();
            dismemberment = GetComponent<Enemy_Dismemberment>();
            enemyReset = GetComponent<Enemy_Reset>();
           _playerNetworkInfo = GetComponent<PlayerNetworkInfo>();
        }

        /// <summary>
        /// Signature matches EventEnemyDeductHealth; killer and body-part data are used only on the
        /// networked path.
        /// </summary>
        private void DeductHealth(int healthChange, int killerID, int killerTeamID, int killerWeaponID, int bodyPart)
        {
            if(!enemyMaster.networked){
                enemyHealth -= healthChange;
                if (enemyHealth <= 0 && isLive)
                {
                    isLive = false;
                    NGUI_Control.Static.OdulVerOyunIci(prize);
                    StartCoroutine(DeactiveGameobject());
                    DropItem();
                    dismemberment.DismemberObject();
                    AddXp();
                    // Clamps negative health to zero once the death steps are done.
                    enemyHealth = 0;
                    enemyMaster.CallEventEnemyDie();
                }
            }else {
                    // Networked units never subtract here; the RPC applies the damage on every
                    // client, including this one.
                    enemyMaster.pv.RPC("ApplyDamageRemote", PhotonTargets.All, healthChange, killerID, killerTeamID, killerWeaponID, bodyPart);
            }
        }

        [PunRPC]
        public void ApplyDamageRemote(int damage, int killerID, int killerTeamID, int killerWeaponID, int bodyPart){
            enemyHealth -= damage;
            // Every client subtracts, but only the master client decides death; clearing isLive
            // there stops later hits from sending Kill_RPC again.
            if(enemyHealth <= 0 && PhotonNetwork.isMasterClient && isLive){
                enemyMaster.pv.RPC("Kill_RPC", PhotonTargets.All, killerID, killerTeamID, killerWeaponID, bodyPart);
                isLive = false;
            }
        }

        [PunRPC]
        void Kill_RPC(int killerID, int killerTeamID, int killerWeaponID, int bodyPart){
            killerName = FindKiller(killerID, killerTeamID, bodyPart);
            dismemberment.DismemberObject();
            enemyHealth = 0;
            enemyMaster.CallEventEnemyDie();
            StartCoroutine(DeactiveGameobject());
            if(PhotonNetwork.isMasterClient){
                if(bodyPart == 2){
                    // A bodyPart of 2 makes the kill report use weapon id 21.
                    killerWeaponID = 21;
                }
                GameSettings.rc.GhostReportKill(killerName, _playerNetworkInfo.playerName, killerWeaponID, _playerNetworkInfo.teamID, killerTeamID);
                _playerNetworkInfo.deathCount++;
                RoomController.Static.AddAIDeath(_playerNetworkInfo.playerID, _playerNetworkInfo.deathCount);
            }
        }

        /// <summary>
        /// On the master client, searches RoomController playersAI for the killer by id. A
        /// PlayerNetwork match gets a kill and team score, plus this unit's XP if it is the local
        /// player, and ends the search. A PlayerNetworkInfo-only match gets an AI kill and team
        /// score, and the search continues. Other clients return an empty name.
        /// </summary>
        string FindKiller(int killerID, int killerTeamID, int bodyPart){
            killerName = "";
            if(PhotonNetwork.isMasterClient){
                foreach(GameObject go in RoomController.Static.playersAI){
                    if(go != null){
                        if(go.GetComponent<PlayerNetwork>() != null){
                            if(go.GetComponent<PlayerNetwork>().playerID == killerID){
                                if(killerID == PhotonNetwork.player.ID){
                                    AddXp();
                                }
                                RoomController.Static.AddTeamScoreAI(killerTeamID);
                                go.GetComponent<PlayerNetwork>().AddKillAI(killerID, bodyPart);
                                killerName = go.GetComponent<PlayerNetwork>().photonView.owner.NickName;
                                break;
                            }
                        }else {
                            if(go.GetComponent<PlayerNetworkInfo>().playerID == killerID){
                                RoomController.Static.AddAIKill(go.GetComponent<PlayerNetworkInfo>().playerID, go.GetComponent<PlayerNetworkInfo>().killCount);
                                RoomController.Static.AddTeamScoreAI(killerTeamID);
                                killerName = go.GetComponent<PlayerNetworkInfo>().playerName;
                            }
                        }
                    }
                }
            }
            return killerName;
        }

        /// <summary>
        /// Five seconds after death the object is deactivated; a networked unit is reactivated at
        /// once, which re-runs OnEnable to restore full health, and is reset, while an offline unit
        /// stays inactive.
        /// </summary>
        IEnumerator DeactiveGameobject()
        {
            yield return new WaitForSeconds(5f);
            gameObject.SetActive(false);
            
            if(enemyMaster.networked){
                gameObject.SetActive(true);
                enemyReset.CallEnemyReset();
            }
        }

        void AddXp()
        {
            // XP accumulates in PlayerPrefs under ToplananEXP: read, add unitXp, write back.
            toplananXP = PlayerPrefs.GetInt("ToplananEXP", 0);
            toplananXP = toplananXP + unitXp;
            PlayerPrefs.SetInt("ToplananEXP", toplananXP);
        }

        void DropItem()
        {
            if (dropRandom)
            {
                // 0 drops a money bag 2 times in 3, 1 a health kit 2 times in 3, 2–4 a money box,
                // 5–8 an ammo box, 9–11 an armor box, 12–15 a health box, and any higher roll
                // drops nothing.
                if (chanceInt == 0)
                {
                    moneyBagChance = Random.Range(0, 3);
                    if (moneyBagChance != 0){
                        ProbsPoolManager.Instance.DropMoneyBagVideo(transform.position);
                    }
                }
                else if (chanceInt == 1)
                {
                    healthKitChance = Random.Range(0, 3);
                    if (healthKitChance != 0){
                        ProbsPoolManager.Instance.DropHealthKit(transform.position);
                    }
                }
                else if (chanceInt == 2 || chanceInt == 3 || chanceInt == 4 ){
                    ProbsPoolManager.Instance.DropMoneyBox(transform.position);
                }
                else if (chanceInt == 5 || chanceInt == 6 || chanceInt == 7 || chanceInt == 8){
                    ProbsPoolManager.Instance.DropAmmoBox(transform.position);
                }
                else if (chanceInt == 9 || chanceInt == 10 || chanceInt == 11){
                    ProbsPoolManager.Instance.DropArmorBox(transform.position);
                }
                else if (chanceInt == 12 || chanceInt == 13 || chanceInt == 14 || chanceInt == 15)
                {
                    ProbsPoolManager.Instance.DropHealthBox(transform.position);
                }
            }else {
                // Without random drops, every offline death leaves a money box.
                ProbsPoolManager.Instance.DropMoneyBox(transform.position);
            }
        }

    }
}
