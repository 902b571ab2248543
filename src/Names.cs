/// <summary>
/// One country's bot names, as the menu's country list holds them (ConnectMenu.dostRakipUlkeIsimleri,
/// indexed like the country saves "rakipUlke0..3"). Callers pick names[0..19], so keep at least 20.
/// </summary>
[System.Serializable]
public class Names
{
    public string[] names;
}
