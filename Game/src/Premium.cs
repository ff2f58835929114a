using System;
using UnityEngine;

/// <summary>
/// Boosters (bought for some days; each keeps its end time), the bank (half of the gold earned is
/// set aside; a purchase withdraws it), the daily challenge (build a number of structures today
/// for gold) and premium mode (the paid game). The state is saved with the Player.
/// </summary>
public class Premium
{
	public static int minimumBankValueToPurchaseWithdraw = 100;
	public static int boostersCount = Enum.GetValues(typeof(eBooster)).Length;

	public static int bank;
	public static long[] boosterEnd = new long[boostersCount];
	public static int dcDay;
	public static int dcBuilt;
	public static bool dcClaimed;

	static Premium()
	{
		// The state comes with the Player's save.
		Player.GetNation();
	}

	public static bool HasBooster(int b)
	{
		return boosterEnd[b] > DateTime.Now.Ticks;
	}

	/// <summary>
	/// A booster bought while one runs adds its days to the end time.
	/// </summary>
	public static void AddBooster(eBooster b, int days)
	{
		boosterEnd[(int)b] = Math.Max(boosterEnd[(int)b], DateTime.Now.Ticks) + TimeSpan.FromDays(days).Ticks;
	}

	public static string GetBoosterName(int b)
	{
		return Trl.Get("tBooster_" + b);
	}

	public static string GetBoosterDescription(int b, bool withTime)
	{
		string s = Trl.Get("tBooster_" + b + "_D");
		if(withTime && HasBooster(b))
			s += "\n" + GetBoosterTimeText((eBooster)b, true);
		return s;
	}

	public static Material GetBoosterMaterial(int b)
	{
		return Resources.Load("BOOSTERS/booster" + b) as Material;
	}

	/// <summary>
	/// Time left as "2d 5h", or "04:12:09" under a day; with label, inside the time-left text.
	/// </summary>
	public static string GetBoosterTimeText(eBooster b, bool label)
	{
		TimeSpan t = new TimeSpan(Math.Max(0, boosterEnd[(int)b] - DateTime.Now.Ticks));
		string s = t.Days > 0 ? Trl.GetFormat("tTimeDaysHours", t.Days, t.Hours) : t.ToString(@"hh\:mm\:ss");
		return label ? Trl.GetFormat("tBoosterTimeLeft", s) : s;
	}

	public static int GetBankValue()
	{
		return bank;
	}

	public static void WithdrawBank()
	{
		Player.AddGold(bank);
		bank = 0;
	}

	/// <summary>
	/// A new day starts a new challenge: build 1 to 3 structures, 5 gold for each.
	/// </summary>
	static int DCGoal()
	{
		int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
		if(dcDay != today) {
			dcDay = today;
			dcBuilt = 0;
			dcClaimed = false;
		}
		return 1 + dcDay % 3;
	}

	public static bool IsActiveDC()
	{
		DCGoal();
		return !dcClaimed;
	}

	public static bool IsFinishedDC()
	{
		return IsActiveDC() && dcBuilt >= DCGoal();
	}

	public static int GetDCReward()
	{
		return 5 * DCGoal();
	}

	public static string GetDCText()
	{
		return Trl.GetFormat("tDailyChallengeBuild", DCGoal(), Math.Min(dcBuilt, DCGoal()));
	}

	public static void FinishDC()
	{
		DCGoal();
		dcClaimed = true;
	}

	public static void BuildStructure()
	{
		DCGoal();
		dcBuilt++;
	}

	/// <summary>
	/// The paint editor opens after 10 finished missions, or at once in premium mode.
	/// </summary>
	public static int GetColorEditorLevel()
	{
		return (IsPremiumMode() || Player.finishedMissions >= 10) ? 1 : 0;
	}

	/// <summary>
	/// Premium missions are open while any booster runs.
	/// </summary>
	public static bool IsPremiumMissionAvailable()
	{
		for(int i = 0; i < boostersCount; i++)
			if(HasBooster(i))
				return true;
		return false;
	}

	public static bool IsPremiumMode()
	{
		return Platform.paidGame;
	}
}
