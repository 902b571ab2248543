using System;
using UnityEngine;

/// <summary>
/// The menu's timers. The free spin is ready once the saved next free time ("SonrakiSpinZamani", set by
/// TimedRewardsInterface.SpinAl) has passed; a missing save counts as ready. timeString counts down to it
/// as "hh:mm:ss". timeString_Weapon counts down the weapon rent period ("SonrakiKiraZamani"), which
/// starts again for kiraBeklemeSaat hours whenever it runs out.
/// </summary>
public class IntegrationTimedRewards : MonoBehaviour
{
    public static IntegrationTimedRewards Static;

    public bool spinHazir;
    public string timeString = "00:00:00";
    public string timeString_Weapon = "00:00:00";

    public float kiraBeklemeSaat = 24f;

    void Awake()
    {
        Static = this;
        ZamanGuncelle();
    }

    void Update()
    {
        ZamanGuncelle();
    }

    void ZamanGuncelle()
    {
        DateTime simdi = DateTime.UtcNow;

        TimeSpan spinKalan = KayitliZaman("SonrakiSpinZamani") - simdi;
        spinHazir = spinKalan.Ticks <= 0;
        timeString = spinHazir ? "00:00:00" : SayacYaz(spinKalan);

        TimeSpan kiraKalan = KayitliZaman("SonrakiKiraZamani") - simdi;
        if (kiraKalan.Ticks <= 0)
        {
            PlayerPrefs.SetString("SonrakiKiraZamani", simdi.AddHours(kiraBeklemeSaat).Ticks.ToString());
            kiraKalan = TimeSpan.FromHours(kiraBeklemeSaat);
        }
        timeString_Weapon = SayacYaz(kiraKalan);
    }

    DateTime KayitliZaman(string anahtar)
    {
        // A missing key parses as 0 ticks, so a timer never started counts as run out.
        return new DateTime(long.Parse(PlayerPrefs.GetString(anahtar, "0")), DateTimeKind.Utc);
    }

    string SayacYaz(TimeSpan kalan)
    {
        int saniye = (int)Math.Ceiling(kalan.TotalSeconds);
        return string.Format("{0:00}:{1:00}:{2:00}", saniye / 3600, saniye / 60 % 60, saniye % 60);
    }
}
