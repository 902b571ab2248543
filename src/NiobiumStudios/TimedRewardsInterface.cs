using System;
using UnityEngine;

namespace NiobiumStudios
{
    /// <summary>
    /// Takes the free spin: SpinAl saves the next free time ("SonrakiSpinZamani", UTC ticks) as now plus
    /// spinBeklemeSaat hours. IntegrationTimedRewards counts down to that time.
    /// </summary>
    public class TimedRewardsInterface : MonoBehaviour
    {
        public static TimedRewardsInterface Static;

        public float spinBeklemeSaat = 4f;

        void Awake()
        {
            Static = this;
        }

        public void SpinAl()
        {
            DateTime sonrakiSpin = DateTime.UtcNow.AddHours(spinBeklemeSaat);
            PlayerPrefs.SetString("SonrakiSpinZamani", sonrakiSpin.Ticks.ToString());
            IntegrationTimedRewards.Static.spinHazir = false;
        }
    }
}
