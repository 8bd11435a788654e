/*
 * Plays the game through the objects Scenes builds, alternating a click or tap with a fixed run of
 * 1/30-second frames so that Update and coroutines can act, then printing the Text fields the
 * scripts filled. Each stage looks up its scene's objects by name only after at least one frame
 * has followed the load, so every later lookup depends on the order of the Register, LoadScene,
 * click and Frames calls.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game on the engine stand-in and plays it as a player would: the menu and its daily
/// bonus, the level select, then one round at the table. Debug.Log output goes to stderr.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene(Scenes.Menu);
		// In frame one, Start and Update run and any coroutine started there takes its first step;
		// a coroutine that yielded null resumes only in frame two.
		Scenes.Frames(2);
		MenuController menu = GameObject.Find("Menu").GetComponent<MenuController>();
		DailyReward reward = menu.GetComponent<DailyReward>();
		Console.WriteLine("Menu: cash " + menu.totalcaash.text + ", level " + menu.levelTxt.text);
		Console.WriteLine("Distance to each level: " + string.Join(", ", menu.unlockTxts.Select(t => t.text)));
		Console.WriteLine("Daily reward: " + reward.rewardCountDown.text);

		reward.bonusButton.Click();
		foreach (Image card in menu.GetComponent<GameManager>().sixCardImg)
		{
			card.GetComponent<Button>().Click();
			// Twenty frames give two-thirds of a second of game time (20 × 1/30) between card
			// clicks.
			Scenes.Frames(20);
		}
		Scenes.Frames(40);
		Console.WriteLine("Bonus cards: " + string.Join(" ", menu.GetComponent<GameManager>().sixCardImg.Select(c => c.sprite.name)));
		Console.WriteLine("Bonus hand: " + RewardPoints.instance.rewardTypeTxt.text + ", cash " + menu.totalcaash.text);

		GameObject.Find("Play").GetComponent<Button>().Click();
		Scenes.Frames(1);
		LevelMenuController levels = GameObject.Find("LevelMenu").GetComponent<LevelMenuController>();
		for (int i = 0; i < levels._LevelButton.Length; i++)
			Console.WriteLine("Level " + (i + 1) + ": " + levels._LevelPlayButtonText[i].text + (levels._LevelButton[i].interactable ? "" : " (locked)"));

		levels._LevelButton[0].Click();
		Scenes.Frames(1);
		BetManager bets = BetManager.instance;
		Console.WriteLine("Table: level " + bets.leveltxt.text + ", cash " + bets.totalCashTxt.text + ", chips " + string.Join(" ", bets.chipTrans.Select(c => c.transform.GetChild(0).GetComponent<Text>().text)));
		bets.chipTrans[1].Click();
		// Screen and world points are the same in the stub camera, so the field's own position,
		// here (140, 1000), serves as the tap point.
		Scenes.Tap(GameObject.Find("GeneralColliders").transform.GetChild(0).position);
		Scenes.Tap(GameObject.Find("SuitColliders").transform.GetChild(1).GetChild(6).position);
		Scenes.Tap(GameObject.Find("SpecialColliders").transform.GetChild(4).position);
		Scenes.Frames(1);
		Console.WriteLine("Bets placed on the ace, the 7 of hearts and the full house: cash " + bets.totalCashTxt.text);

		bets.drawBut.Click();
		while (!bets.sortBut.interactable)
			Scenes.Frames(1);
		Scenes.Frames(90);
		Console.WriteLine("Drawn: " + string.Join(" ", GameManager.instance.sixCardSpr.Select(c => c.sprite.name)));
		Console.WriteLine("Won: " + bets.wonCashText.text + ", cash " + bets.totalCashTxt.text);
		bets.resetBut.Click();
		Scenes.Frames(1);
		Console.WriteLine("Collected: cash " + bets.totalCashTxt.text);
	}
}
