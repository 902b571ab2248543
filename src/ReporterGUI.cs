using UnityEngine;

/// <summary>
/// Attach this to the same gameobject that has Reporter component
/// For creating OnGui Event
/// This is to make Reporter use GUI Draw instead of GUITexture for console and GUI Interface
/// This is to make integration with GameAnalytic (which is forcing GUITexture) possible
/// GUITexture will break the OnGui visual .
/// </summary>
public class ReporterGUI : MonoBehaviour
{
    Reporter reporter;

    void Awake()
    {
        reporter = gameObject.GetComponent<Reporter>();
    }

    void OnGUI()
    {
        // Forwards every OnGUI event, layout and repaint passes included, so Reporter draws with
        // immediate-mode GUI.
        reporter.OnGUIDraw();
    }

}
