/*
 * Runs a three-slot quest board. Each slot has a quest type, a goal count and a per-unit reward,
 * all stored in PlayerPrefs so they survive restarts. QuestRandomlariDagit gives every inactive
 * slot a type that no other slot holds, then calls the three GorevKontrolQuest methods. Each of
 * those methods creates the slot's quest if needed, reads the progress counter from PlayerPrefs,
 * draws the slot's UI and counts how many quests are complete. The GetReward methods pay a
 * completed slot, clear its active flag and rerun that pass so the slot gets a new quest. The
 * other two methods swap between the entry screen and the quest screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
	/// <summary>
	/// Screens and overlays toggled together: hangarPerde and questEkrani are shown while maskot
	/// and girisEkrani are hidden, and QuestEkraniKapa reverses all four.
	/// </summary>
	public GameObject hangarPerde;
	public GameObject maskot;
	/// <summary>
	/// Badge shown only when at least one quest is complete; bildirimText carries the count, e.g.
	/// "2 REWARD(s)".
	/// </summary>
	public GameObject bildirimGO;
	public UILabel bildirimText;
	/// <summary>
	/// Mutually exclusive pair of icons: QuestIconAc shows questCompleted, and QuestIconKapa shows
	/// questNotCompleted.
	/// </summary>
	public GameObject questCompleted; 
	public GameObject questNotCompleted; 
	public GameObject girisEkrani;
	public GameObject questEkrani;

	/// <summary>
	/// Progress bars for slots 0 to 2, set to counter divided by goal while a quest is still
	/// unfinished.
	/// </summary>
	public UISlider questSlider0;
	public UISlider questSlider1;
	public UISlider questSlider2;

	public UILabel sliderText0;
	public UILabel sliderText1;
	public UILabel sliderText2;

	public UILabel odulText0;
	public UILabel odulText1;
	public UILabel odulText2;

	public UILabel questAciklama0;
	public UILabel questAciklama1;
	public UILabel questAciklama2;

	/// <summary>
	/// Indexed by quest type: type 0 reads .kill, 1 .killDouble, 2 .killTriple, 3 .win, 4 .headshot
	/// and 5 .damage, each also giving its .odul, so the array order must match these types.
	/// </summary>
	public QuestObject[] questObjeleri;

	/// <summary>
	/// Claim button per slot; it is active only while that slot's counter has reached its goal.
	/// </summary>
	public GameObject getButton0;
	public GameObject getButton1;
	public GameObject getButton2;

	public GameObject questProgress0;
	public GameObject questProgress1;
	public GameObject questProgress2;


	/// <summary>
	/// Copies of the persisted Qactive0..2 flags, where 1 means the slot already holds an assigned
	/// quest that must not be rerolled.
	/// </summary>
	bool questActive0;
	bool questActive1;
	bool questActive2;
	int randomInt;
	/// <summary>
	/// Goal count per slot as stored under QuestGoal0..2; it is also the divisor for the progress
	/// bar.
	/// </summary>
	int goalInt0;
	int goalInt1;
	int goalInt2;

	/// <summary>
	/// Counters read from PlayerPrefs keys shared by all slots, so two slots of the same type would
	/// read the same value.
	/// </summary>
	int kill_count;
	int killAtMap_count;
	int killDouble_count;
	int killTripke_count;
	int win_count;
	int winAtMap_count;
	int headshot_count;
	int damage_count;

	/// <summary>
	/// Per-unit reward per slot; the payout is goal times this value truncated to an int.
	/// </summary>
	float odul0;
	float odul1;
	float odul2;

	int questType;

	/// <summary>
	/// Quest type per slot, 0 to 5, mirrored to QuestType0..2; the reroll loops keep these three
	/// values distinct.
	/// </summary>
	int random0;
	int random1;
	int random2;

	string mapName = "Snow!";

	/// <summary>
	/// Number of slots whose counter has reached its goal in the latest GorevKontrolQuest pass; it
	/// is reset to 0 before each pass.
	/// </summary>
	int tamamlananGorevSayisi;

	void Start()
	{
		// Starts from the not-completed icon; a completed slot switches it on during the pass that
		// follows.
		QuestIconKapa ();
		QuestRandomlariDagit ();
		// Reloads slot 0's stored reward and goal after the pass; the pass has already written
		// both.
		odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul", 0);
		goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
		// Must run after QuestRandomlariDagit, because that pass fills tamamlananGorevSayisi.
		QuestCheck ();
	}

	/// <summary>
	/// Opens the quest screen straight away when any quest is complete, with the same visibility
	/// changes as QuestEkraniAc but without the click sound.
	/// </summary>
	void QuestCheck()
	{
		if (tamamlananGorevSayisi > 0) 
		{
			girisEkrani.SetActive (false);
			questEkrani.SetActive (true);
			// Enabling the tween and rewinding it makes the scale-in animation replay from its
			// start each time the screen is shown.
			questEkrani.GetComponent<TweenScale>().enabled=true;
			questEkrani.GetComponent<TweenScale> ().ResetToBeginning ();

			maskot.SetActive (false);
			hangarPerde.SetActive (true);
		}

	}
		
	/// <summary>
	/// Assigns types to inactive slots, then redraws all three slots and the reward badge; Start
	/// and every GetReward method call it.
	/// </summary>
	void QuestRandomlariDagit()
	{
		// Any stored value other than 1, including a missing key, counts as inactive.
		questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
		questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
		questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
		// Stored types are loaded first so active slots keep their type and the uniqueness checks
		// compare against real values.
		random0 = PlayerPrefs.GetInt("QuestType0", 0);
		random1 = PlayerPrefs.GetInt("QuestType1", 0);
		random2 = PlayerPrefs.GetInt("QuestType2", 0);

		// The slots are filled in order 0, 1, 2, and each compares against the values the others
		// hold at that moment. On a first run all three stored types are 0, so slot 0 draws until
		// it gets, say, 3; slot 1 then draws until it avoids 3 and 0, say 5; slot 2 then draws
		// until it avoids 3 and 5, so it may get 0.
		if (!questActive0) 
		{
		
			// Random.Range with ints excludes the upper bound, so types run from 0 to
			// questObjeleri.Length - 1; only types 0 to 5 have a branch in the GorevKontrolQuest
			// methods.
			random0 = UnityEngine.Random.Range (0, questObjeleri.Length);
			// Rerolls until the type differs from both other slots; with fewer than three entries
			// in questObjeleri no such value exists.
			while (random0 == random1 || random0 == random2) {
				random0 = UnityEngine.Random.Range (0, questObjeleri.Length);
			}

		} if (!questActive1) {

			// Slot 1 compares against slot 0's value, which may have been freshly rolled a moment
			// earlier.
			random1 = UnityEngine.Random.Range (0, questObjeleri.Length);
			while (random1 == random0 || random1 == random2) {
				random1 = UnityEngine.Random.Range (0, questObjeleri.Length);
			}

		} if (!questActive2) {

			// Slot 2 is checked against both earlier slots after they are settled, so the three
			// types end up distinct.
			random2 = UnityEngine.Random.Range (0, questObjeleri.Length);
			while (random0 == random2 || random1 == random2) {
				random2 = UnityEngine.Random.Range (0, questObjeleri.Length);
			}

		}

		// Resets the count before the pass, so completed quests are counted once per pass and not
		// added up across calls.
		tamamlananGorevSayisi = 0;

		// Order matters: slot 0 sets the icons to not-completed on some of its unfinished
		// branches, so it has to run before slots 1 and 2 can turn the completed icon on.
		GorevKontrolQuest0 ();
		GorevKontrolQuest1 ();
		GorevKontrolQuest2 ();

		if (tamamlananGorevSayisi > 0) 
		{
			bildirimGO.SetActive (true);
			// The leading string.Empty makes the + a string concatenation, e.g. 2 becomes "2
			// REWARD(s)".
			bildirimText.text = string.Empty + tamamlananGorevSayisi + " REWARD(s)";
		
		} else {
			bildirimGO.SetActive (false);
			// With nothing to claim, the icon goes back to not-completed even if an earlier pass
			// had switched it on.
			QuestIconKapa ();
		
		}

	}


	/// <summary>
	/// Button handler for slot 0; it pays the stored goal times the stored reward, then frees the
	/// slot so the following pass gives it a new quest.
	/// </summary>
	public void GetReward0()
	{
		SoundController.Static.PlayClickSound ();
		// Values are read back from PlayerPrefs rather than taken from the fields, so the payout
		// matches what was persisted for this slot.
		odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
		goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
		// Truncates toward zero: goal 20 and reward 2.5 give 50, and goal 3 and reward 1.7 give 5.
		int toplamOdul = (int)(goalInt0 * odul0);
		CoinController.Static.AddGold (toplamOdul);
		// Clearing the flag before the pass is what lets QuestRandomlariDagit reroll this slot;
		// the other two slots keep their quests.
		PlayerPrefs.SetInt ("Qactive0", 0);
		// Picks a new type for this slot that avoids the other two slots' types, stores a new goal
		// and resets that type's counter, then redraws everything.
		QuestRandomlariDagit ();
	}

	/// <summary>
	/// Same flow as GetReward0, but it uses slot 1's keys and frees only slot 1.
	/// </summary>
	public void GetReward1()
	{
		SoundController.Static.PlayClickSound ();
		odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
		goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
		int toplamOdul = (int)(goalInt1 * odul1);
		CoinController.Static.AddGold (toplamOdul);
		PlayerPrefs.SetInt ("Qactive1", 0);
		QuestRandomlariDagit ();
	}

	/// <summary>
	/// Same flow as GetReward0, but it uses slot 2's keys and frees only slot 2.
	/// </summary>
	public void GetReward2()
	{
		SoundController.Static.PlayClickSound ();
		odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
		goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
		int toplamOdul = (int)(goalInt2 * odul2);
		CoinController.Static.AddGold (toplamOdul);
		PlayerPrefs.SetInt ("Qactive2", 0);
		QuestRandomlariDagit ();
	}
		
	/// <summary>
	/// Shows the completed icon; any slot that reaches its goal calls this.
	/// </summary>
	void QuestIconAc ()
	{
		questCompleted.SetActive (true);
		questNotCompleted.SetActive (false);
	}

	/// <summary>
	/// Shows the not-completed icon; Start calls it, and so does a pass that finds no completed
	/// slot.
	/// </summary>
	void QuestIconKapa ()
	{
		questCompleted.SetActive (false);
		questNotCompleted.SetActive (true);
	}

	/// <summary>
	/// Slot 0's pass. Each type branch follows one pattern: if the slot is inactive it stores the
	/// type, a goal, the reward and the active flag and zeroes that type's counter; it then reads
	/// everything back from PlayerPrefs and shows either the claim button or the progress bar.
	/// </summary>
	public void GorevKontrolQuest0()
	{
		// Only one branch runs, chosen by the slot's type; a type with no branch leaves the slot's
		// UI as it was.
		if (random0 == 0) 
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;

			// Runs only when the slot needs a new quest, so an assigned goal stays fixed over
			// restarts until the reward is claimed.
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 0);
				// Picks one of entries 0 to 2 of the type's goal array, so that array needs at
				// least three values.
				goalInt0 = questObjeleri [0].kill [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [0].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				// Zeroing the shared counter makes progress start from the moment this quest is
				// assigned; it also resets progress for any other slot reading "Kill".
				PlayerPrefs.SetInt ("Kill", 0);
			}


			// The counter is persisted under "Kill" and read here; this class only resets it to
			// zero.
			kill_count = PlayerPrefs.GetInt ("Kill", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			// Shows the full payout, the same product as GetReward0, e.g. reward 2.5 and goal 20
			// give "+50 GOLDS".
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			// A counter at or above the goal counts as complete, so overshooting the goal still
			// allows the claim.
			if (kill_count >= goalInt0) 
			{
				// Adds to the pass total that drives the REWARD(s) badge and the automatic opening
				// of the quest screen.
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				// Resets both icons directly; this is safe here because slot 0 is the first to be
				// checked in a pass.
				questCompleted.SetActive (false);
				questNotCompleted.SetActive (true);
				// The float cast avoids integer division: 7 kills of a goal of 20 give 0.35 and
				// not 0.
				questSlider0.value = (float)kill_count / goalInt0;
				sliderText0.text = "" + kill_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			// The description is set in both outcomes, so it always shows the current goal.
			questAciklama0.text = "KILL " + goalInt0 + " ENEMIES !";
		}
		else if(random0 == 1)
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 1);
				goalInt0 = questObjeleri [1].killDouble [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [1].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				// Double kills have their own counter key, zeroed only when this type is newly
				// assigned.
				PlayerPrefs.SetInt ("killDouble_Count", 0);
			}

			killDouble_count = PlayerPrefs.GetInt ("killDouble_Count", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			// Same completion test as the kill branch, using the double-kill counter.
			if (killDouble_count >= goalInt0) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				questCompleted.SetActive (false);
				questNotCompleted.SetActive (true);
				questSlider0.value = (float)killDouble_count / goalInt0;
				sliderText0.text = "" + killDouble_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			questAciklama0.text = "" + goalInt0 + " Double Kills !";
		}
		else if(random0 == 2)
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 2);
				goalInt0 = questObjeleri [2].killTriple [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [2].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				// Zeroes the "killTriple_Count" counter for a newly assigned triple-kill quest.
				PlayerPrefs.SetInt ("killTriple_Count", 0);
			}

			killTripke_count = PlayerPrefs.GetInt ("killTriple_Count", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			if (killTripke_count >= goalInt0) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				// Unlike types 0 and 1, this branch leaves the icons alone when the quest is
				// unfinished.
				questSlider0.value = (float)killTripke_count / goalInt0;
				sliderText0.text = "" + killTripke_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			questAciklama0.text = " " + goalInt0 + " Triple Kills !";
		}
		else if(random0 == 3)
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 3);
				// Quest type 3 takes its goal from the win table of entry 3.
				goalInt0 = questObjeleri [3].win [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [3].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				PlayerPrefs.SetInt ("win_Count", 0);
			}

			win_count = PlayerPrefs.GetInt ("win_Count", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			if (win_count >= goalInt0) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				questSlider0.value = (float)win_count / goalInt0;
				sliderText0.text = "" + win_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			questAciklama0.text = " " + goalInt0 + " WINS !";
		}
		else if(random0 == 4)
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 4);
				// Quest type 4 takes its goal from the headshot table of entry 4.
				goalInt0 = questObjeleri [4].headshot [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [4].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				PlayerPrefs.SetInt ("headshot_Count", 0);
			}

			headshot_count = PlayerPrefs.GetInt ("headshot_Count", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			if (headshot_count >= goalInt0) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				questSlider0.value = (float)headshot_count / goalInt0;
				sliderText0.text = "" + headshot_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			questAciklama0.text = " " + goalInt0 + " Headshot !";
		}
		else if(random0 == 5)
		{
			questActive0 = PlayerPrefs.GetInt ("Qactive0", 0) == 1 ? true : false;
			if (!questActive0) {
				PlayerPrefs.SetInt ("QuestType0", 5);
				// Quest type 5 takes its goal from the damage table of entry 5; the counter under
				// "damage_Count" is compared against that goal like any other count.
				goalInt0 = questObjeleri [5].damage [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal0", goalInt0);
				odul0 = questObjeleri [5].odul;
				PlayerPrefs.SetFloat ("QuestGoal0odul", odul0);
				PlayerPrefs.SetInt ("Qactive0", 1);
				PlayerPrefs.SetInt ("damage_Count", 0);
			}

			damage_count = PlayerPrefs.GetInt ("damage_Count", 0);
			goalInt0 = PlayerPrefs.GetInt ("QuestGoal0", 0);
			odul0 = PlayerPrefs.GetFloat ("QuestGoal0odul",0);
			odulText0.text = "+" + (int)(odul0 * goalInt0)  + " GOLDS";

			if (damage_count >= goalInt0) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton0.SetActive (true);
				questProgress0.SetActive (false);
			} else {
				questSlider0.value = (float)damage_count / goalInt0;
				sliderText0.text = "" + damage_count + "/" + goalInt0;
				getButton0.SetActive (false);
				questProgress0.SetActive (true);
			}
			questAciklama0.text = "Deal " + goalInt0 + " damage with any weapon !";
		}
	}		

	/// <summary>
	/// Slot 1's pass, the same pattern as slot 0 with slot 1's keys and UI; none of its unfinished
	/// branches touch the icons, so a completion found in slot 0 stays visible.
	/// </summary>
	public void GorevKontrolQuest1()
	{
		if (random1 == 0) 
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 0);
				goalInt1 = questObjeleri [0].kill [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [0].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				// Shares the "Kill" key with slots 0 and 2, so assigning it here also zeroes their
				// kill progress.
				PlayerPrefs.SetInt ("Kill", 0);
			}
			kill_count = PlayerPrefs.GetInt ("Kill", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			// The result adds to the same pass total as slot 0's.
			if (kill_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				// Progress ratio, e.g. 3 of 10 fills the bar to 0.3.
				questSlider1.value = (float)kill_count / goalInt1;
				sliderText1.text = "" + kill_count + "/" + goalInt1;
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = "KILL " + goalInt1 + " ENEMIES !";
		}
		else if(random1 == 1)
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 1);
				goalInt1 = questObjeleri [1].killDouble [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [1].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				// Shares the "killDouble_Count" key with the other slots.
				PlayerPrefs.SetInt ("killDouble_Count", 0);
			}

			killDouble_count = PlayerPrefs.GetInt ("killDouble_Count", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			if (killDouble_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				questSlider1.value = (float)killDouble_count / goalInt1;
				sliderText1.text = "" + killDouble_count + "/" + goalInt1;
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = "" + goalInt1 + " Double Kills !";
		}
		else if(random1 == 2)
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 2);
				goalInt1 = questObjeleri [2].killTriple [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [2].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				PlayerPrefs.SetInt ("killTriple_Count", 0);
			}

			killTripke_count = PlayerPrefs.GetInt ("killTriple_Count", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			if (killTripke_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				questSlider1.value = (float)killTripke_count / goalInt1;
				sliderText1.text = "" + killTripke_count + "/" + goalInt1;
				// The text is written again after the if/else, so the later write decides what is
				// shown.
				questAciklama1.text = " " + goalInt1 + " Triple Kills !";
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = " "+ goalInt1 + " Triple Kills !";
		}
		else if(random1 == 3)
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 3);
				goalInt1 = questObjeleri [3].win [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [3].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				// Shares the "win_Count" key with the other slots.
				PlayerPrefs.SetInt ("win_Count", 0);
			}

			win_count = PlayerPrefs.GetInt ("win_Count", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			if (win_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				questSlider1.value = (float)win_count / goalInt1;
				sliderText1.text = "" + win_count + "/" + goalInt1;
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = " " + goalInt1 + " WINS !";
		}
		else if(random1 == 4)
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 4);
				goalInt1 = questObjeleri [4].headshot [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [4].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				// Shares the "headshot_Count" key with the other slots.
				PlayerPrefs.SetInt ("headshot_Count", 0);
			}

			headshot_count = PlayerPrefs.GetInt ("headshot_Count", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			if (headshot_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				questSlider1.value = (float)headshot_count / goalInt1;
				sliderText1.text = "" + headshot_count + "/" + goalInt1;
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = " " + goalInt1 + " Headshot !";
		}
		else if(random1 == 5)
		{
			questActive1 = PlayerPrefs.GetInt ("Qactive1", 0) == 1 ? true : false;
			if (!questActive1) {
				PlayerPrefs.SetInt ("QuestType1", 5);
				goalInt1 = questObjeleri [5].damage [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal1", goalInt1);
				odul1 = questObjeleri [5].odul;
				PlayerPrefs.SetFloat ("QuestGoal1odul", odul1);
				PlayerPrefs.SetInt ("Qactive1", 1);
				// Shares the "damage_Count" key with the other slots.
				PlayerPrefs.SetInt ("damage_Count", 0);
			}

			damage_count = PlayerPrefs.GetInt ("damage_Count", 0);
			goalInt1 = PlayerPrefs.GetInt ("QuestGoal1", 0);
			odul1 = PlayerPrefs.GetFloat ("QuestGoal1odul",0);
			odulText1.text = "+" + (int)(odul1 * goalInt1)  + " GOLDS";

			if (damage_count >= goalInt1) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton1.SetActive (true);
				questProgress1.SetActive (false);
			} else {
				questSlider1.value = (float)damage_count / goalInt1;
				sliderText1.text = "" + damage_count + "/" + goalInt1;
				getButton1.SetActive (false);
				questProgress1.SetActive (true);
			}
			questAciklama1.text = "Deal " + goalInt1 + " damage with any weapon !";
		}
	}

	/// <summary>
	/// Slot 2's pass, the same pattern with slot 2's keys and UI; it runs last, so the badge count
	/// is final once it returns.
	/// </summary>
	public void GorevKontrolQuest2()
	{
		if (random2 == 0) 
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 0);
				goalInt2 = questObjeleri [0].kill [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [0].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				// Shares the "Kill" key with slots 0 and 1, as in their kill branches.
				PlayerPrefs.SetInt ("Kill", 0);
			}

			kill_count = PlayerPrefs.GetInt ("Kill", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			// A slot counts as complete as soon as its counter reaches the goal.
			if (kill_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				// Float division keeps the bar fractional, e.g. 15 of 20 gives 0.75.
				questSlider2.value = (float)kill_count / goalInt2;
				sliderText2.text = "" + kill_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = "KILL " + goalInt2 + " ENEMIES !";
		}
		else if(random2 == 1)
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 1);
				goalInt2 = questObjeleri [1].killDouble [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [1].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				PlayerPrefs.SetInt ("killDouble_Count", 0);
			}

			killDouble_count = PlayerPrefs.GetInt ("killDouble_Count", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			if (killDouble_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				questSlider2.value = (float)killDouble_count / goalInt2;
				sliderText2.text = "" + killDouble_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = "" + goalInt2 + " Double Kills !";
		}
		else if(random2 == 2)
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 2);
				goalInt2 = questObjeleri [2].killTriple [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [2].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				PlayerPrefs.SetInt ("killTriple_Count", 0);
			}

			killTripke_count = PlayerPrefs.GetInt ("killTriple_Count", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			if (killTripke_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				questSlider2.value = (float)killTripke_count / goalInt2;
				sliderText2.text = "" + killTripke_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = " " + goalInt2 + " Triple Kills !";
		}
		else if(random2 == 3)
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 3);
				goalInt2 = questObjeleri [3].win [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [3].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				PlayerPrefs.SetInt ("win_Count", 0);
			}

			win_count = PlayerPrefs.GetInt ("win_Count", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			if (win_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				questSlider2.value = (float)win_count / goalInt2;
				sliderText2.text = "" + win_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = " " + goalInt2 + " WINS !";
		}
		else if(random2 == 4)
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 4);
				goalInt2 = questObjeleri [4].headshot [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [4].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				PlayerPrefs.SetInt ("headshot_Count", 0);
			}

			headshot_count = PlayerPrefs.GetInt ("headshot_Count", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			if (headshot_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				questSlider2.value = (float)headshot_count / goalInt2;
				sliderText2.text = "" + headshot_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = " " + goalInt2 + " Headshot !";
		}
		else if(random2 == 5)
		{
			questActive2 = PlayerPrefs.GetInt ("Qactive2", 0) == 1 ? true : false;
			if (!questActive2) {
				PlayerPrefs.SetInt ("QuestType2", 5);
				goalInt2 = questObjeleri [5].damage [UnityEngine.Random.Range (0, 3)];
				PlayerPrefs.SetInt ("QuestGoal2", goalInt2);
				odul2 = questObjeleri [5].odul;
				PlayerPrefs.SetFloat ("QuestGoal2odul", odul2);
				PlayerPrefs.SetInt ("Qactive2", 1);
				// Zeroes the shared damage counter for a new quest in this slot.
				PlayerPrefs.SetInt ("damage_Count", 0);
			}

			damage_count = PlayerPrefs.GetInt ("damage_Count", 0);
			goalInt2 = PlayerPrefs.GetInt ("QuestGoal2", 0);
			odul2 = PlayerPrefs.GetFloat ("QuestGoal2odul",0);
			odulText2.text = "+" + (int)(odul2 * goalInt2)  + " GOLDS";

			if (damage_count >= goalInt2) 
			{
				tamamlananGorevSayisi++;
				QuestIconAc ();
				getButton2.SetActive (true);
				questProgress2.SetActive (false);
			} else {
				questSlider2.value = (float)damage_count / goalInt2;
				sliderText2.text = "" + damage_count + "/" + goalInt2;
				getButton2.SetActive (false);
				questProgress2.SetActive (true);
			}
			questAciklama2.text = "Deal " + goalInt2 + " damage with any weapon !";
		}
	}

	/// <summary>
	/// Button handler that opens the quest screen: it shows the overlay, hides the mascot and entry
	/// screen, and replays the scale tween.
	/// </summary>
	public void QuestEkraniAc()
	{
		hangarPerde.SetActive (true);
		maskot.SetActive (false);
		SoundController.Static.PlayClickSound ();
		questEkrani.SetActive (true);
		// Rewinding after enabling makes the tween play from the start each time the screen opens.
		questEkrani.GetComponent<TweenScale> ().enabled = true;
		questEkrani.GetComponent<TweenScale> ().ResetToBeginning ();
		girisEkrani.SetActive (false);
	}

	/// <summary>
	/// Reverses QuestEkraniAc and plays the entry screen's own scale tween from its start.
	/// </summary>
	public void QuestEkraniKapa()
	{
		hangarPerde.SetActive (false);
		maskot.SetActive (true);
		SoundController.Static.PlayClickSound ();
		girisEkrani.SetActive (true);
		girisEkrani.GetComponent<TweenScale> ().enabled=true;
		girisEkrani.GetComponent<TweenScale> ().ResetToBeginning ();
		questEkrani.SetActive (false);
	}

}
