using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Each test starts as a fresh install: no saved data, the example's scenes and a fixed random seed.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Random.InitState(1);
	}

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Scenes.Frames(1);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static BetManager LoadTable(int level, int cash)
	{
		PlayerPrefs.SetInt("LevelNum", level);
		PlayerPrefs.SetInt("TotalCash", cash);
		Load(Scenes.Table);
		return BetManager.instance;
	}

	protected static Transform Face(int num) { return GameObject.Find("GeneralColliders").transform.GetChild(num - 1); }
	protected static Transform Suit(int cardId) { return GameObject.Find("SuitColliders").transform.GetChild((cardId - 1) / 13).GetChild((cardId - 1) % 13); }
	protected static Transform Special(int id) { return GameObject.Find("SpecialColliders").transform.GetChild(id - 1); }

	protected static void Tap(Transform field, int chip)
	{
		BetManager.instance.chipTrans[chip].Click();
		Scenes.Tap(field.position);
	}

	/// <summary>Presses Draw with the given seed and runs frames until the six cards are shown and paid.</summary>
	protected static int[] Draw(int seed)
	{
		Scenes.Frames(1);
		Random.InitState(seed);
		BetManager.instance.drawBut.Click();
		return Drawn();
	}

	/// <summary>Deals once with the seed, no bets placed, and collects: the next Draw(seed) deals these cards again.</summary>
	protected static int[] Peek(int seed)
	{
		Random.InitState(seed);
		GameManager.instance.OnDraw();
		int[] hand = Drawn();
		BetManager.instance.OnReset();
		return hand;
	}

	protected static int[] Drawn()
	{
		for (int i = 0; i < 300 && !BetManager.instance.sortBut.interactable; i++)
			Scenes.Frames(1);
		return GameManager.instance.sixCardSpr.Select(c => c.GetComponent<DisplayCard>().cardId).ToArray();
	}

	protected static string Amount(Transform chip)
	{
		return chip.GetChild(0).GetComponent<TextMesh>().text;
	}
}
