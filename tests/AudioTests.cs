/*
 * Plays the menu and the table and checks the clips and volumes of their AudioSources. The first
 * test follows one clip per action: music on the menu, then a placed bet, a draw and a collect at
 * the table. The second flips the sound switch, checks that the choice is saved as "Mute", and
 * checks that the choice still holds after each scene load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The sound setting and the named clips.</summary>
public class AudioTests : GameTest
{
	[Fact]
	public void EachSoundPlaysItsNamedClipAndTheMusicLoops()
	{
		Load(Scenes.Menu);
		// The menu's AudioManager object holds more than one AudioSource, and the second one, at
		// index 1, carries the looping music.
		AudioSource music = Find<AudioManager>("Menu").GetComponents<AudioSource>()[1];
		Assert.Equal("Music", music.clip.name);
		Assert.True(music.loop);
		Assert.True(music.isPlaying);

		BetManager bets = LoadTable(1, 5000);
		AudioSource effects = Find<AudioSource>("Table");
		// The table has one effects source, so its clip name shows which sound played last: first
		// the bet, then the draw, then the collect.
		Tap(Face(1), 0);
		Assert.Equal("PlaceBet", effects.clip.name);
		Assert.True(effects.isPlaying);
		Scenes.Frames(1);
		bets.drawBut.Click();
		Assert.Equal("CardRotate", effects.clip.name);
		Drawn();
		bets.resetBut.Click();
		Assert.Equal("CollectBets", effects.clip.name);
	}

	[Fact]
	public void SwitchingTheSoundOffIsSavedAndSilencesBothScenes()
	{
		Load(Scenes.Menu);
		AudioManager audio = Find<AudioManager>("Menu");
		audio.soundSwitch1.isOn = true;
		audio.soundSwitch0.isOn = false;
		// "Mute" is 1 while the sound is off and 0 while it is on, and the red or green background
		// follows that value.
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.Equal(Color.red, audio.toggleBg.color);
		Assert.All(audio.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));

		// After the reload the switches and the volume are read back from the saved "Mute" value,
		// not kept from the earlier scene.
		Load(Scenes.Menu);
		audio = Find<AudioManager>("Menu");
		Assert.False(audio.soundSwitch0.isOn);
		Assert.True(audio.soundSwitch1.isOn);
		Assert.Equal(Color.red, audio.toggleBg.color);
		Assert.Equal(0f, audio.GetComponents<AudioSource>()[1].volume);

		LoadTable(1, 5000);
		Tap(Face(1), 0);
		Assert.Equal(new[] { 0f, 0f }, Find<AudioManager>("Table").GetComponents<AudioSource>().Select(s => s.volume));

		Load(Scenes.Menu);
		audio = Find<AudioManager>("Menu");
		audio.soundSwitch0.isOn = true;
		audio.soundSwitch1.isOn = false;
		Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
		Assert.Equal(Color.green, audio.toggleBg.color);
		Assert.All(audio.GetComponents<AudioSource>(), s => Assert.Equal(1f, s.volume));
	}
}
