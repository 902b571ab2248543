using UnityEngine;

/// <summary>
/// The map's effects: the reward, level-up and confetti particles of the HUD, the recovery effect
/// a health kit shows (NGUI_Control turns recoveryGO off when the healing ends) and a small pool of
/// blood effects played where a shot meets a body.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Static = null;

    public ParticleSystem levelUpParticles;
    public ParticleSystem killCashParticles;
    public ParticleSystem cashParticles;
    public ParticleSystem confettiParticles;
    public GameObject recoveryGO;
    public ParticleSystem[] bloodParticles;
    private int bloodIndex;

    void Awake()
    {
        Static = this;
    }

    public void PlayLevelUpParticles()
    {
        Play(levelUpParticles);
    }

    public void PlayKillCashParticles()
    {
        Play(killCashParticles);
    }

    public void Cash()
    {
        Play(cashParticles);
    }

    public void PlayConfetti()
    {
        Play(confettiParticles);
    }

    public void PlayRecoveryParticles()
    {
        recoveryGO.SetActive(true);
        foreach (ParticleSystem p in recoveryGO.GetComponentsInChildren<ParticleSystem>())
        {
            p.Stop();
            p.Play();
        }
    }

    /// <summary>
    /// Takes the next effect of the pool, so a new hit reuses the oldest one.
    /// </summary>
    public void BloodParticle(Vector3 point, Vector3 normal)
    {
        if (bloodParticles.Length == 0)
            return;
        ParticleSystem blood = bloodParticles[bloodIndex];
        bloodIndex = (bloodIndex + 1) % bloodParticles.Length;
        blood.transform.position = point;
        if (normal != Vector3.zero)
            blood.transform.rotation = Quaternion.LookRotation(normal);
        Play(blood);
    }

    void Play(ParticleSystem particle)
    {
        particle.gameObject.SetActive(true);
        // Stopping first restarts the effect even if it is still playing.
        particle.Stop();
        particle.Play();
    }
}
