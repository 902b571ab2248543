/*
 * Detaches body parts as physics objects on death and can reattach them later. The four arrays are
 * parallel: part i of objectToDismember uses collider[i], _rigidbody[i] and parentTransform[i], so
 * each array must be at least as long as objectToDismember. Start records each part's local pose,
 * and MemberObject restores it.
 */
using System.Collections;
using UnityEngine;

public class Enemy_Dismemberment : MonoBehaviour {

    public bool dismembermentActive;
    
    public Transform[]parentTransform;
    public GameObject[]objectToDismember;
    public Collider[]collider;
    public Rigidbody[]_rigidbody;
    
    Vector3[]originPosition;
    Quaternion[]originRotation;
    float randomUp;

    void Start () {
        // Poses are captured once, at Start, and only when the feature is active.
        if(dismembermentActive){
            SetOriginPos();
        }
    }

    void SetOriginPos()
    {
        originPosition = new Vector3[objectToDismember.Length];
        originRotation = new Quaternion[objectToDismember.Length];
        for (int i = 0; i < objectToDismember.Length; i++)
        {
            originPosition[i] = objectToDismember[i].transform.localPosition;
            originRotation[i] = objectToDismember[i].transform.localRotation;
        }
    }

    public void DismemberObject()
    {
        if(dismembermentActive){
            StartCoroutine(StartDismemberObject());
        }
    }

    IEnumerator StartDismemberObject()
    {
        // A single integer force from 1000 up to 1499 is shared by all parts and applied after a
        // 0.15 second delay.
        randomUp = Random.Range(1000, 1500);
        yield return new WaitForSeconds(0.15f);
        for (int i = 0; i < objectToDismember.Length; i++)
        {
            collider[i].enabled = true;
            _rigidbody[i].useGravity = true;
            _rigidbody[i].isKinematic = false;
            // Unparenting lets each part fall on its own instead of following the body.
            objectToDismember[i].transform.SetParent(null);
            _rigidbody[i].AddForce(transform.up * randomUp);
        }
    }

    public void MemberObject()
    {
        if(dismembermentActive){
            StartCoroutine(StartMemberObject());
        }
    }
    IEnumerator StartMemberObject()
    {
        // Undoes the detach after 0.3 seconds: physics is switched off, then the parent and the
        // saved local pose are restored.
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < objectToDismember.Length; i++)
        {
            collider[i].enabled = false;
            _rigidbody[i].useGravity = false;
            _rigidbody[i].isKinematic = true;
            objectToDismember[i].transform.SetParent(parentTransform[i]);
            objectToDismember[i].transform.localPosition = originPosition[i];
            objectToDismember[i].transform.localRotation = originRotation[i];
        }
    }
}
