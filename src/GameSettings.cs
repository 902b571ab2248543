using UnityEngine;

/// <summary>
/// What the scripts of a match share: the room controller, our team, the HUD buttons' flags (the
/// player's weapons act on them and clear them), the refresh flags of the kill feed and the chat,
/// and the menus' GUI styles.
/// </summary>
public static class GameSettings
{
    public static RoomController rc;
    public static int ourTeam;

    public static string teamAName = "Police";
    public static string teamBName = "Rebels";

    public static string errorText = string.Empty;

    //Kill feed satir sayisi (NGUI_Control 3 satir gosterir)
    public static int actionReportsLimit = 3;
    public static bool updateActionReports;
    public static bool updateChatMessages;

    //Mobil butonlar
    public static bool mobileFiring;
    public static bool mobileAiming;
    public static bool mobileJumping;
    public static bool mobileReloading;
    public static int switchWeaponIndex;

    public static float mouseSensitivity = 1.5f;

    //Para gizli tutulur: RoomController.totalCash = cnst - para
    public static int cnst = 1000000;

    public static GUIStyle closeButtonStyle = new GUIStyle();
    public static GUIStyle roomBrowserHeadersStyle = new GUIStyle();
    public static GUIStyle createRoomOptionsStyle = new GUIStyle();
    public static Color otherPlayerGUIBoxColor = new Color(1f, 1f, 1f, 0.6f);
    public static Color customRedColor = new Color(1f, 0.25f, 0.25f, 1f);
}
