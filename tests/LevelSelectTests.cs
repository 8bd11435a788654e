/*
 * Opens the level select with set cash, avatar and unlock values. It checks that each level button
 * shows either "Play" or its price and can be pressed only once its level is open. Pressing an
 * open level saves the level number and loads the table with that level's chips.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The level select.</summary>
public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Looked up on every use, because each Load replaces the scene and a kept reference would
	/// point at a destroyed object.
	/// </summary>
	static LevelMenuController Levels { get { return Find<LevelMenuController>("LevelMenu"); } }

	[Fact]
	public void ShowsCashAvatarAndPlayOnOpenLevelsOnly()
	{
		PlayerPrefs.SetInt("TotalCash", 5000);
		PlayerPrefs.SetInt("PlayerDp", 1);
		Load(Scenes.LevelSelect);
		Assert.Equal("5000$", Levels._TotalCash.text);
		Assert.Equal("Avatar1", Levels._PlayerAvathar.sprite.name);
		// With 5000 cash only the first level is open; the others show their prices of 50000,
		// 500000 and 5000000.
		Assert.Equal(new[] { "Play", "50000$", "500000$", "5000000$" }, Levels._LevelPlayButtonText.Select(t => t.text));
		Assert.Equal(new[] { true, false, false, false }, Levels._LevelButton.Select(b => b.interactable));
	}

	[Fact]
	public void PressingAnOpenLevelSavesItsNumberAndALockedOneCannotBePressed()
	{
		PlayerPrefs.SetInt("TotalCash", 5000);
		Load(Scenes.LevelSelect);
		// The second level is locked at 5000 cash, so the click leaves the active scene unchanged.
		Levels._LevelButton[1].Click();
		Assert.Equal(Scenes.LevelSelect, SceneManager.GetActiveScene().name);
		Levels._LevelButton[0].Click();
		Assert.Equal(Scenes.Table, SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelNum"));
		Assert.Equal(new[] { "10", "50", "100", "500", "1K", "5K" }, BetManager.instance.chipTrans.Select(c => c.transform.GetChild(0).GetComponent<Text>().text));
		Load(Scenes.LevelSelect);
		Assert.Equal("50000$", Levels._LevelPlayButtonText[1].text);

		PlayerPrefs.SetInt("TotalCash", 50000);
		Load(Scenes.LevelSelect);
		Assert.Equal("Play", Levels._LevelPlayButtonText[1].text);
		PlayerPrefs.SetInt("TotalCash", 5000);
		// A saved "Level1" of 1 opens the second level even though the cash stays below its 50000
		// price.
		PlayerPrefs.SetInt("Level1", 1);
		Load(Scenes.LevelSelect);
		Assert.Equal("Play", Levels._LevelPlayButtonText[1].text);
		Assert.True(Levels._LevelButton[1].interactable);
	}
}
