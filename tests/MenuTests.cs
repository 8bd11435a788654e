/*
 * Drives the menu scene through its controllers and checks what they save in PlayerPrefs. The
 * tests cover the cash and level seeded on first launch, the avatar choice carried into the other
 * scenes, and the reset. They also cover the daily reward and the six-card bonus timed by the
 * saved day and hour, the cash multiplier, panel switching, the buy button and the canvas match.
 * Each test looks its components up again after every load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu scene.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each use, since a reload replaces the Menu object.
	/// </summary>
	static MenuController Menu { get { return Find<MenuController>("Menu"); } }

	[Fact]
	public void FirstLaunchSeedsCashAndLevelAndALaterOneShowsWhatWasSaved()
	{
		Load(Scenes.Menu);
		Assert.Equal(5000, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelNum"));
		// The menu writes cash with a space before the dollar sign, unlike the level select's
		// "5000$".
		Assert.Equal("5000 $", Menu.totalcaash.text);
		Assert.Equal("5000 $", Menu.totalCashBonusPanel.text);
		Assert.Equal("1", Menu.levelTxt.text);
		Assert.Equal("Avatar0", Menu.selectedAvatar.sprite.name);
		// The lock covers stay hidden for the saved level and those below it: at level 3 only the
		// fourth remains shown.
		Assert.Equal(new[] { false, true, true, true }, Menu.unlockLevelButtons.Select(l => l.activeSelf));
		// Each text is the gap between the cash and a level price, e.g. 50000 − 5000 = 45000.
		Assert.Equal(new[] { "5000 $", "45000 $", "495000 $", "4995000 $" }, Menu.unlockTxts.Select(t => t.text));

		PlayerPrefs.SetInt("TotalCash", 600000);
		PlayerPrefs.SetInt("LevelNum", 3);
		Load(Scenes.Menu);
		Assert.Equal("3", Menu.levelTxt.text);
		Assert.Equal(new[] { false, false, false, true }, Menu.unlockLevelButtons.Select(l => l.activeSelf));
		// At 600000 cash the gaps are 600000 − 50000 = 550000, 600000 − 500000 = 100000 and
		// 5000000 − 600000 = 4400000, so a gap shows whichever side of the price the cash lies on.
		Assert.Equal(new[] { "600000 $", "550000 $", "100000 $", "4400000 $" }, Menu.unlockTxts.Select(t => t.text));
	}

	[Fact]
	public void TheChosenAvatarIsSavedAndShownInEveryScene()
	{
		Load(Scenes.Menu);
		Menu.avatarObj[2].GetComponent<Button>().Click();
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerDp"));
		Assert.Equal("Avatar2", Menu.displayAvatar.GetComponent<Image>().sprite.name);
		// The selection circle is moved under the chosen avatar's object.
		Assert.Same(Menu.avatarObj[2].transform, Menu.SelectionCircle.transform.parent);
		Load(Scenes.LevelSelect);
		Assert.Equal("Avatar2", Find<LevelMenuController>("LevelMenu")._PlayerAvathar.sprite.name);
		LoadTable(1, 5000);
		Assert.Equal("Avatar2", GameManager.instance.displayAvatar.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ResetWipesProgressButKeepsTheTimestampsAndRereadsTheSound()
	{
		Load(Scenes.Menu);
		AudioManager audio = Find<AudioManager>("Menu");
		audio.soundSwitch1.isOn = true;
		audio.soundSwitch0.isOn = false;
		PlayerPrefs.SetInt("TotalCash", 900);
		PlayerPrefs.SetInt("PlayerDp", 3);
		PlayerPrefs.SetInt("LastSeen_Day", 5);
		PlayerPrefs.SetInt("LastSeen_BonusHour", 7);
		PlayerPrefs.SetInt("LevelNum", 3);
		// Every key set above is given a non-default value first, so the checks below can tell
		// what ResetPrefs clears and what it keeps.
		Menu.ResetPrefs();
		Assert.Equal(5000, PlayerPrefs.GetInt("TotalCash"));
		// The level survives the reset at 3, while cash returns to 5000 and the avatar to 0.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelNum"));
		Assert.Equal("3", Menu.levelTxt.text);
		Assert.Equal("5000 $", Menu.totalcaash.text);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerDp"));
		Assert.Equal(5, PlayerPrefs.GetInt("LastSeen_Day"));
		Assert.Equal(7, PlayerPrefs.GetInt("LastSeen_BonusHour"));
		// The reset also clears the "Mute" set above, and the audio manager rereads it: sound is
		// on again with the green background.
		Assert.True(audio.soundSwitch0.isOn);
		Assert.Equal(Color.green, audio.toggleBg.color);
	}

	[Fact]
	public void TheRewardOpensOnANewDayAndAClaimClosesItUntilTheNext()
	{
		Load(Scenes.Menu);
		DailyReward reward = Find<DailyReward>("Menu");
		Assert.True(reward.claimButton.interactable);
		Assert.False(reward.claimButton.GetComponent<Wobble>().restrict);
		Assert.Equal("Collect", reward.rewardCountDown.text);
		Assert.True(reward.bonusButton.interactable);
		reward.claimButton.Click();
		Scenes.Frames(1);
		// The claim saves the current day and hour, read here from the same clock.
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("LastSeen_Day"));
		Assert.Equal(DateTime.Now.Hour, PlayerPrefs.GetInt("LastSeen_RewardHour"));
		Assert.True(reward.rewardWobble.restrict);
		// Once claimed, the countdown shows hours and minutes in place of "Collect".
		Assert.Matches(@"^\d+:\d+$", reward.rewardCountDown.text);

		Load(Scenes.Menu);
		reward = Find<DailyReward>("Menu");
		Assert.False(reward.claimButton.interactable);
		Assert.Matches(@"^\d+:\d+$", reward.rewardCountDown.text);
		Assert.True(reward.bonusButton.interactable);

		// The menu is left open while the claim grows two days old.
		DateTime claim = DateTime.Now.AddDays(-2);
		// Day and month are moved back together so the saved date differs from today. The two
		// frames let the open scene notice without a reload.
		PlayerPrefs.SetInt("LastSeen_Day", claim.Day);
		PlayerPrefs.SetInt("LastSeen_Month", claim.Month);
		Scenes.Frames(2);
		Assert.True(reward.claimButton.interactable);
		Assert.Equal("Collect", reward.rewardCountDown.text);
	}

	[Fact]
	public void TheSixBonusCardsTurnAndTheirHandIsPaidOnce()
	{
		Load(Scenes.Menu);
		DailyReward reward = Find<DailyReward>("Menu");
		GameManager game = Find<GameManager>("Menu");
		reward.bonusButton.Click();
		for (int i = 0; i < 6; i++)
		{
			// The hand name stays empty until the sixth card has turned, which is checked before
			// each tap.
			Assert.Equal("", RewardPoints.instance.rewardTypeTxt.text);
			game.sixCardImg[i].GetComponent<Button>().Click();
			Scenes.Frames(20);
			Assert.NotEqual("CardBack", game.sixCardImg[i].sprite.name);
			Assert.False(game.sixCardImg[i].GetComponent<Button>().interactable);
		}
		// Pairs each hand name with its points and picks the one named by the reward text. Single
		// fails the test if the text names no hand. The text is read on every call, so a later
		// call prices the hand of the new round.
		int Points() => new[] { "RoyalFlush", "StraightFlush", "FourKind", "FullHouse", "Flush", "Straight", "ThreeKind", "TwoPair", "OnePair", "simple" }
			.Zip(new[] { 500000, 50000, 20000, 10000, 8000, 5000, 3000, 2000, 1000, 500 }, (name, value) => (name, value))
			.Single(hand => hand.name == RewardPoints.instance.rewardTypeTxt.text).value;
		int points = Points();
		Assert.Equal(5000 + points, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(5000 + points + " $", Menu.totalcaash.text);
		// Waits points / 100 frames, e.g. 50 frames for a 5000-point Straight, before the bonus
		// panel's text is expected to show the new total.
		Scenes.Frames(points / 100);
		Assert.Equal(5000 + points + " $", Menu.totalCashBonusPanel.text);
		Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("LastSeen_BonusDay"));
		Assert.False(reward.bonusButton.interactable);
		Assert.True(reward.bonusButton.GetComponent<Wobble>().restrict);

		Load(Scenes.Menu);
		Assert.False(Find<DailyReward>("Menu").bonusButton.interactable);
		// The bonus and the daily claim are tracked apart: taking the bonus leaves the claim open.
		Assert.True(Find<DailyReward>("Menu").claimButton.interactable);

		// All six tapped within the half second that a card takes to turn: still paid once.
		PlayerPrefs.DeleteAll();
		Load(Scenes.Menu);
		Find<DailyReward>("Menu").bonusButton.Click();
		foreach (Image card in Find<GameManager>("Menu").sixCardImg)
			card.GetComponent<Button>().Click();
		Scenes.Frames(20);
		// Compared with a single 5000 + points, so a payment made for more than one tap would show
		// as a larger total.
		Assert.Equal(5000 + Points(), PlayerPrefs.GetInt("TotalCash"));
	}

	[Fact]
	public void IncreaseCashMultipliesTheSavedCashByFive()
	{
		Load(Scenes.Menu);
		Find<GameManager>("Menu").IncreaseCash();
		// 5000 × 5 = 25000, and both the saved value and BetManager's static total change.
		Assert.Equal(25000, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(25000, BetManager.totalCash);
	}

	[Fact]
	public void PanelsSwapWithTheMenuAndPlayOpensTheLevelSelect()
	{
		Load(Scenes.Menu);
		SceneLoader loader = Find<SceneLoader>("Menu");
		GameObject panel = GameObject.Find("RewardPanel");
		loader.OptionsPanel(panel);
		Assert.True(panel.activeSelf);
		Assert.False(loader.menuPanel.activeSelf);
		loader.GoBack(panel);
		Assert.False(panel.activeSelf);
		Assert.True(loader.menuPanel.activeSelf);
		loader.OptionsPanel(panel);
		// Cancel hides the panel without bringing the menu back, unlike GoBack.
		loader.Cancel(panel);
		Assert.False(panel.activeSelf);
		Assert.False(loader.menuPanel.activeSelf);
		Menu.DisableParticles();
		Assert.False(Menu._ParticleEffects[0].activeSelf);
		Menu.EnableParticles();
		Assert.True(Menu._ParticleEffects[0].activeSelf);

		Find<Button>("Play").Click();
		Assert.Equal(Scenes.LevelSelect, SceneManager.GetActiveScene().name);
		// The Menu object is gone, so the level select replaced the menu scene rather than being
		// added beside it.
		Assert.Null(GameObject.Find("Menu"));
	}

	[Fact]
	public void BuyReadsThePriceFromItsText()
	{
		Load(Scenes.Menu);
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		// The price is written to Console.Error, so the stream is swapped for a StringWriter only
		// around the click.
		Console.SetError(log);
		Find<Button>("Buy").Click();
		// Restored before asserting, so a failing check still leaves the error stream as it was
		// for later tests.
		Console.SetError(console);
		Assert.Equal("4.99", log.ToString().Trim());
	}

	[Fact]
	public void TheCanvasMatchFollowsTheScreenAspect()
	{
		Screen.SetResolution(2160, 1080, true);
		Load(Scenes.Menu);
		Screen.SetResolution(1920, 1080, true);
		// 2160 / 1080 = 2 lies between 1.707 and 2.055, giving 0.293 / 0.348 ≈ 0.842. After the
		// load the screen is set to 1920×1080, yet the value still follows 2, so the match comes
		// from the aspect at load time.
		Assert.Equal((2f - 1.707f) / (2.055f - 1.707f), Find<CanvasScaler>("Canvas").matchWidthOrHeight, 4);
	}
}
