/*
 * Picks a navigation target for an AI unit by polling for players on a randomized interval and
 * reporting each outcome through Enemy_Master events, either set nav target or lost target.
 * Offline, for the first two seconds after enabling, it sphere-scans playerLayer and needs a clear
 * sightLayer linecast from head. After that it simply targets the object tagged Player. Networked,
 * it gathers living opponents of another team into enemies, takes the nearest, rechecks its health
 * and then tests sight. The die event disables the component, which ends detection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace DranoVel
{
    public class Enemy_Detection : MonoBehaviour {
        /// <summary>
        /// Radius in world units of the overlap sphere used by both the offline and the networked
        /// scan.
        /// </summary>
        float detecRadius = 180f;

        private Enemy_Master enemyMaster;
        private Transform myTransform;
        private PlayerNetworkInfo _playerNetworkInfo;
        public Transform head;
        public LayerMask playerLayer;
        public LayerMask sightLayer;

        /// <summary>
        /// checkRate is the number of seconds between scans, rolled again on each enable; nextCheck
        /// is the Time.time after which the next scan may run.
        /// </summary>
        float checkRate;
        float nextCheck;
        RaycastHit hit;
        /// <summary>
        /// False for the first two seconds after enabling, then true; while true,
        /// CanPotentialTargetBeSeen skips the linecast and the offline branch targets the tagged
        /// Player directly.
        /// </summary>
        bool quickFind;

        /// <summary>
        /// Rebuilt on each networked scan that finds colliders; holds hostile candidates without
        /// duplicates.
        /// </summary>
        public List<Transform> enemies;
        Transform nearEnemyTransform;
        /// <summary>
        /// Result of the last GetClosestEnemy call, reset to null at the start of each search.
        /// </summary>
        public Transform tMin = null;
        private void OnEnable () {
            SetIniticalReferences ();
            // SetIniticalReferences must run first, because this subscription dereferences
            // enemyMaster.
            enemyMaster.EventEnemyDie += DisableThis;
        }

        private void OnDisable () {
            // Halts a pending QuickFindStart; re-enabling restarts it with quickFind set back to
            // false.
            StopAllCoroutines ();
            enemyMaster.EventEnemyDie -= DisableThis;
        }
        void Update () {
            if(!enemyMaster.stopAI){
                CarryOutDetection ();
            }
        }

        void SetIniticalReferences () {
            enemies = new List<Transform> ();
            enemyMaster = GetComponent<Enemy_Master>();
            // Raised on every enable, so each enable starts from a lost-target state.
            enemyMaster.CallEventEnemyLostTarget();
            if(enemyMaster.networked){
                // Only networked units read a PlayerNetworkInfo; the networked scan compares
                // candidates against its teamID.
                _playerNetworkInfo = GetComponent<PlayerNetworkInfo>();
            }
            myTransform = transform;
            if (head == null) {
                head = myTransform;
            }
            // Random interval between 0.3 and 0.5 seconds, which tends to spread the scans of
            // units enabled together over different frames.
            checkRate = Random.Range (0.3f, 0.5f);
            StartCoroutine(QuickFindStart());
        }
        IEnumerator QuickFindStart(){
            quickFind = false;
            yield return new WaitForSeconds(2f);
            quickFind = true;
        }
        void CarryOutDetection () { 
            if(!enemyMaster.networked){
                if(!quickFind){
                    // Throttle: a scan runs only once Time.time passes nextCheck, then the next is
                    // scheduled checkRate later; with checkRate 0.4 and a scan at 10.0, the next
                    // runs after 10.4.
                    if (Time.time > nextCheck) {
                        nextCheck = Time.time + checkRate;
                        Collider[] hitColliders = Physics.OverlapSphere(myTransform.position, detecRadius, playerLayer);
                        // If colliders are found but none is tagged Player, neither event is
                        // raised and the previous target stands.
                        if(hitColliders.Length > 0){
                            foreach(Collider collider in hitColliders){
                                if (collider.CompareTag ("Player")) {
                                    if(CanPotentialTargetBeSeen (collider.transform)){
                                        // Stops at the first Player in line of sight; each
                                        // candidate that failed has already raised lost target.
                                        break;
                                    }
                                }
                            }
                        }else{
                            enemyMaster.CallEventEnemyLostTarget();
                        }
                    }
                }else{
                        if(Time.time > nextCheck){
                            nextCheck = Time.time + checkRate;
                            // After the warm-up this targets whatever object is tagged Player,
                            // with no range or sight test, because CanPotentialTargetBeSeen
                            // returns true while quickFind is set.
                            if(CanPotentialTargetBeSeen (GameObject.FindGameObjectWithTag("Player").transform)){
                            }
                        }
                }
            } else {
                if(Time.time > nextCheck){
                    nextCheck = Time.time + checkRate;
                    Collider[] hitColliders = Physics.OverlapSphere(myTransform.position, detecRadius, playerLayer);
                        if(hitColliders.Length > 0){
                            // Cleared only when something is in range; an empty scan leaves the
                            // list as it was and raises lost target below.
                            enemies.Clear();
                            foreach(Collider collider in hitColliders){
                                if(collider != null){
                                    if (collider.CompareTag ("Player")) {
                                        // Only colliders on another team qualify, and each one
                                        // must carry a PlayerNetworkInfo.
                                        if(collider.transform.GetComponent<PlayerNetworkInfo>().teamID != _playerNetworkInfo.teamID){
                                            // AI opponents are judged by Enemy_Health; human
                                            // players are judged by the PlayerHP custom property
                                            // of the owning Photon player, which must be present
                                            // and positive.
                                            if(collider.transform.GetComponent<Enemy_Health>() != null){
                                                if(collider.transform.GetComponent<Enemy_Health>().enemyHealth > 0){
                                                    AddTransformToList(collider.transform);
                                                }
                                            }else if(collider.transform.GetComponent<PlayerNetwork>() != null){
                                                if(collider.transform.GetComponent<PlayerNetwork>().photonView.owner.CustomProperties["PlayerHP"] != null && (int)collider.transform.GetComponent<PlayerNetwork>().photonView.owner.CustomProperties["PlayerHP"] > 0){
                                                    AddTransformToList(collider.transform);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Health is checked again on the nearest candidate only; if that one
                            // is dead the target is cleared rather than falling back to the next
                            // nearest.
                            nearEnemyTransform = GetClosestEnemy(enemies);
                            if(nearEnemyTransform != null){
                                if(nearEnemyTransform.GetComponent<Enemy_Health>() != null){
                                    if(nearEnemyTransform.GetComponent<Enemy_Health>().enemyHealth <= 0){
                                        enemyMaster.CallEventEnemyLostTarget();
                                    }else{
                                        if(CanPotentialTargetBeSeen (nearEnemyTransform)){
                                        }
                                    }
                                }else {
                                    // If PlayerHP is absent on the nearest player, no event is
                                    // raised this scan.
                                    if(nearEnemyTransform.GetComponent<PlayerNetwork>().photonView.owner.CustomProperties["PlayerHP"] != null){
                                        if((int)nearEnemyTransform.GetComponent<PlayerNetwork>().photonView.owner.CustomProperties["PlayerHP"] <= 0){
                                            enemyMaster.CallEventEnemyLostTarget();
                                        }else{
                                            if(CanPotentialTargetBeSeen (nearEnemyTransform)){
                                            }
                                        }
                                    }
                                }
                            }else{
                                enemyMaster.CallEventEnemyLostTarget();
                            }
                        }else{
                            enemyMaster.CallEventEnemyLostTarget();
                        }
                }
            } 
        }
        /// <summary>
        /// Appends the transform unless enemies already holds it, so a player with several
        /// colliders is counted once.
        /// </summary>
        void AddTransformToList(Transform gelenEnemy){
            if(enemies.Count > 0){
                     if(!enemies.Contains(gelenEnemy)){
                            enemies.Add(gelenEnemy);
                     }
            }else{
                enemies.Add(gelenEnemy);
            }
            
        }

        /// <summary>
        /// Linear search by straight-line distance from this unit; the strict less-than keeps the
        /// first of equally distant candidates, and an empty list returns null.
        /// </summary>
        Transform GetClosestEnemy(List<Transform> enemies){
            float minDist = Mathf.Infinity;
            Vector3 myPos = transform.position;
            tMin = null;
                        foreach(Transform t in enemies){
                            float dist = Vector3.Distance (t.position, myPos);
                            if(dist < minDist){
                                tMin = t;
                                minDist = dist;    
                            }
            }
            return tMin;
        }

        /// <summary>
        /// Before the warm-up ends, a target counts as seen only if the sightLayer linecast from
        /// head to its position first hits the target's own transform; a blocker or no hit raises
        /// lost target. After the warm-up every target is accepted.
        /// </summary>
        bool CanPotentialTargetBeSeen(Transform potentialTarget){
            if(!quickFind){
                if(Physics.Linecast (head.position, potentialTarget.position, out hit, sightLayer)){
                    if(hit.transform == potentialTarget){
                    enemyMaster.CallEventEnemySetNavTarget (potentialTarget);
                    return true;
                    }else {
                        enemyMaster.CallEventEnemyLostTarget();
                        return false;
                    }
                }else{
                    enemyMaster.CallEventEnemyLostTarget();
                    return false;
                    }

            }else{
                enemyMaster.CallEventEnemySetNavTarget (potentialTarget);
                return true;
            }
        }
        
        /// <summary>
        /// Handler for the die event; turning the component off also unsubscribes it, through
        /// OnDisable.
        /// </summary>
        private void DisableThis () {
            enabled = false;
        }


    }
}
