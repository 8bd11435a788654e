/*
 * Adds a pending reward to saved cash and shows the new total on the main panel at once, while
 * another panel counts up to it. It then stamps the bonus time and locks the bonus button,
 * stopping its Wobble. rewardPoints must be set before UpdatePoints runs; nothing here sets it.
 * The static instance refers to the latest awakened copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardPoints : MonoBehaviour
{
    [HideInInspector]
    public int rewardPoints;
    [HideInInspector]
    public int pointsEarned;
    [HideInInspector]
    public int totalcash;
    public static RewardPoints instance;
    public Text pointTxt;
    public Text totalCashTxtCurPanel;
    public Text totalCashTxtMainPanel;
    public Text rewardTypeTxt;
    public Button bonusButon;

    void Awake(){
        instance = this;
    }

    public void UpdatePoints(string typeOfReward)
    {
        Debug.Log(rewardPoints);
        rewardTypeTxt.text = typeOfReward;
        // A zero reward leaves cash alone but still stamps the bonus time and disables the button.
        if (rewardPoints != 0)
        {
            totalcash = PlayerPrefs.GetInt("TotalCash");
            pointsEarned = totalcash + rewardPoints;
            PlayerPrefs.SetInt("TotalCash", pointsEarned);

            pointTxt.text = "Points =" + rewardPoints;
            totalCashTxtMainPanel.text = pointsEarned + " $";

            StartCoroutine(LerpCash());
        }

        PlayerPrefs.SetInt("LastSeen_BonusDay", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("LastSeen_BonusMonth", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("LastSeen_BonusHour", System.DateTime.Now.Hour);
        PlayerPrefs.SetInt("LastSeen_BonusMinute", System.DateTime.Now.Minute);

        bonusButon.interactable = false;
        bonusButon.GetComponent<Wobble>().restrict = true;
    }

    IEnumerator LerpCash()
    {
        do
        {
            yield return new WaitForSeconds(0.0002f);
            totalcash += 100;
            totalCashTxtCurPanel.text = totalcash + " $";
        }
        while (totalcash < pointsEarned);
    }
}
