/*
 * Hands each of its three Inspector-assigned clips to the matching SoundController.Static method,
 * which plays it through the shared audio sources.
 */
using UnityEngine;

public class SilahSes : MonoBehaviour {
    public AudioClip sarjozCikar;
    public AudioClip sarjorTak;
    public AudioClip sarjorKilit;

    public void PlaySarjorCikar() {
        SoundController.Static.PlaySarjorCikar(sarjozCikar);
    }
    public void PlaySarjorTak()
    {
        SoundController.Static.PlaySarjorTak(sarjorTak);
    }
    public void PlaySarjorKilit()
    {
        SoundController.Static.PlaySarjorKilit(sarjorKilit);
    }
}
