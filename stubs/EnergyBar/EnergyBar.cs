// Stand-in for the Energy Bar Toolkit asset: the bar and follow-object component types that
// NGUI_Control's fields name; the scripts call none of their members.
public class EnergyBar : UnityEngine.MonoBehaviour { }

namespace EnergyBarToolkit
{
    public class EnergyBarFollowObject : UnityEngine.MonoBehaviour { }
}
