/*
 * Gates a once-a-day reward and a separate daily bonus button by comparing the current local date
 * and time with values saved in PlayerPrefs. Start reads the last claim's day, month, hour and
 * minute and unlocks the claim button on a new date, though on the very next day of the same month
 * only after the saved hour and minute; it then runs the same test against the bonus keys for the
 * bonus button. While no reward is due, Update repeats the test every frame and shows a countdown;
 * once one is due it shows "Collect". ClaimReward saves the current time as the new claim point
 * and locks the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyReward : MonoBehaviour
{

    int currentDay, lastDay, currentMonth, lastMonth, lastBonusHour, lastBonusMinute;
    int lastRewardedHour, lastRewardedMinute;
    int currentHour, currentMinute;

    public GameObject rewardPanel;
    public Text rewardCountDown;
    public Button claimButton;
    public Button bonusButton;
    public Wobble rewardWobble;

    private int hoursLeft, minutesLeft;
    private bool timeToReward;

    void Start()
    {
        claimButton.interactable = false;
        claimButton.onClick.AddListener(delegate { ClaimReward(); });
        bonusButton.interactable = false;
        currentDay = DateTime.Now.Day;
        currentMonth = DateTime.Now.Month;
        currentHour = DateTime.Now.Hour;
        currentMinute = DateTime.Now.Minute;
        // On a first launch the keys are missing and GetInt returns 0; no real day is 0, so the
        // reward is offered at once.
        lastDay = PlayerPrefs.GetInt("LastSeen_Day");
        lastMonth = PlayerPrefs.GetInt("LastSeen_Month");
        lastRewardedHour = PlayerPrefs.GetInt("LastSeen_RewardHour");
        lastRewardedMinute = PlayerPrefs.GetInt("LastSeen_RewardMinute");

        if(currentDay != lastDay)
        {
            // Only the next day of the same month waits for the claim's hour and minute; a larger
            // gap unlocks right away. Example: claimed on the 5th at 14:30, the 6th at 14:30
            // unlocks nothing, while 14:31 does.
            if(currentDay == (lastDay + 1) && currentMonth == lastMonth)
            {
                if (currentHour > lastRewardedHour)
                {
                    SetupReward();
                }
                else if(currentHour == lastRewardedHour)
                {
                    if(currentMinute > lastRewardedMinute)
                    {
                        SetupReward();
                    }
                }
            }
            else
            {
                SetupReward();
            }
        }
        else if(currentMonth != lastMonth)
        {
            // The same day number in a different month, such as the 5th of one month and the 5th
            // of the next, also counts as a new day.
            SetupReward();
        }

        // The bonus button gets the same rules against its own saved keys; lastDay and lastMonth
        // are overwritten here, and Update reads the claim's day and month from PlayerPrefs
        // instead of these fields.
        lastDay = PlayerPrefs.GetInt("LastSeen_BonusDay");
        lastMonth = PlayerPrefs.GetInt("LastSeen_BonusMonth");
        lastBonusHour = PlayerPrefs.GetInt("LastSeen_BonusHour");
        lastBonusMinute = PlayerPrefs.GetInt("LastSeen_BonusMinute");

        if (currentDay != lastDay)
        {
            if (currentDay == (lastDay + 1) && currentMonth == lastMonth)
            {
                if (currentHour > lastBonusHour)
                {
                    bonusButton.interactable = true;
                    bonusButton.GetComponent<Wobble>().restrict = false;
                }
                else if (currentHour == lastBonusHour)
                {
                    if (currentMinute > lastBonusMinute)
                    {
                        bonusButton.interactable = true;
                        bonusButton.GetComponent<Wobble>().restrict = false;
                    }
                }
            }
            else
            {
                bonusButton.interactable = true;
                bonusButton.GetComponent<Wobble>().restrict = false;
            }
        }
        else if (currentMonth != lastMonth)
        {
            bonusButton.interactable = true;
            bonusButton.GetComponent<Wobble>().restrict = false;
        }
    }

    /// <summary>
    /// Marks the reward due, so Update shows "Collect" and stops rechecking until ClaimReward
    /// clears the flag.
    /// </summary>
    void SetupReward()
    {
        timeToReward = true;
        claimButton.interactable = true;
        claimButton.GetComponent<Wobble>().restrict = false;
    }

    void Update()
    {
        // Rechecking each frame lets a session left open across the unlock time turn the button on
        // without a restart.
        if (!timeToReward)
        {
            var time = DateTime.Now;
            // The same test as at a launch, against the saved claim: a new day, and on the next day
            // only once past the claim's hour and minute.
            int claimDay = PlayerPrefs.GetInt("LastSeen_Day"), claimMonth = PlayerPrefs.GetInt("LastSeen_Month");
            // Minutes since midnight compare hour and minute in one step: 14:31 gives 871 against
            // 870 for a 14:30 claim.
            if ((time.Day != claimDay || time.Month != claimMonth) && (time.Day != claimDay + 1 || time.Month != claimMonth || time.Hour * 60 + time.Minute > lastRewardedHour * 60 + lastRewardedMinute))
            {
                SetupReward();
            }

            // Counts down to the claim's time of day on the following day: 23 hours plus 60
            // minutes past the claim, then carried. Example: claimed 14:30, now 16:10 gives 21 h
            // and 80 min, carried to 22 h 20 min.
            hoursLeft = lastRewardedHour + 23 - time.Hour;
            minutesLeft = lastRewardedMinute + 60 - DateTime.Now.Minute;
            if (minutesLeft >= 60)
            {
                minutesLeft -= 60;
                hoursLeft++;
            }
            // The modulo keeps hours in 0..23 when the current hour is before the claim hour: a
            // 14:30 claim seen at 09:00 gives 29 after the carry, then 5, so 5:30 left.
            hoursLeft %= 24;
            // Simple concatenation, so minutes carry no leading zero: 5 hours 3 minutes shows as
            // "5:3".
            rewardCountDown.text = hoursLeft + ":" + minutesLeft;
        }
        else
        {
            rewardCountDown.text = "Collect";
        }
    }

    /// <summary>
    /// Attached to the claim button in Start. The hour and minute are kept in fields as well as
    /// saved because Update's countdown and due test read the fields, while the day and month are
    /// read back from PlayerPrefs.
    /// </summary>
    public void ClaimReward()
    {
        PlayerPrefs.SetInt("LastSeen_Day", DateTime.Now.Day);
        PlayerPrefs.SetInt("LastSeen_Month", DateTime.Now.Month);
        PlayerPrefs.SetInt("LastSeen_RewardHour", DateTime.Now.Hour);
        PlayerPrefs.SetInt("LastSeen_RewardMinute", DateTime.Now.Minute);
        lastRewardedHour = DateTime.Now.Hour;
        lastRewardedMinute = DateTime.Now.Minute;
        Debug.Log("RewardClaimed");
        timeToReward = false;
        claimButton.interactable = false;
        rewardWobble.restrict = true;
    }

}
