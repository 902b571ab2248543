// Stand-in for the I2 MiniGames asset (namespace I2.MiniGames): the prize-wheel controller type
// that SpinReward's field names; the scripts call none of its members.
namespace I2.MiniGames
{
    public class MiniGame_Controller : UnityEngine.MonoBehaviour { }
}
