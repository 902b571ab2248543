/*
 * One leaderboard row. AssignValues stores the player id and writes the name, score and rank text,
 * and SetObjectState shows or hides the row.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TELSALIA
{
    public class ListItemLeaderboard : MonoBehaviour {

        public string fId, picUrl;
        public Text txtName, txtScore, txtRank;
        public Image imgPic;

        /// <summary>
        /// The txtName and txtScore parameters hide the Text fields of the same names, so this. is
        /// needed to reach those fields.
        /// </summary>
        public void AssignValues(string fId, string txtName, string txtScore, string rank)
        {
            this.fId = fId;
            this.txtName.text = txtName;
            this.txtScore.text = txtScore;
            this.txtRank.text = rank;
        }

        public void SetObjectState(bool state)
        {
            this.gameObject.SetActive(state);
        }
    }
}
