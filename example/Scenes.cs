/*
 * Register runs once and keeps sprites, clips and effect prefabs in static fields and in
 * Resources, then hands the three Build methods to SceneManager. Each Build method later runs
 * inside LoadScene, which holds back Awake and OnEnable until it returns, so fields can be
 * assigned after AddComponent and the scripts wake fully wired. Field lays out the table's tagged
 * hit boxes so that no two overlap. Frames and Tap let the host advance the engine's clock and
 * pointer.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the game's assets and its three scenes, built in code with the plainest objects
/// that the scripts look up and every inspector field wired. Art and sound are blank named objects.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names are the keys Register gives SceneManager and also the strings the Play and level
	/// buttons pass to their loaders, so a load only works if the two match exactly.
	/// </summary>
	public const string Menu = "MainMenu", LevelSelect = "LevelMenu", Table = "GameScene";
	/// <summary>
	/// Each frame advances Time.time by one thirtieth of a second, so 30 frames make one second of
	/// any WaitForSeconds.
	/// </summary>
	public const float FrameTime = 1f / 30;

	static Sprite[] cards, chips, avatars, buzzer;
	static Sprite cardBack;
	static AudioClip[] clips;
	static GameObject[] effects;

	/// <summary>Registers the assets, once, and the scene builders.</summary>
	public static void Register()
	{
		// A second call returns here, so no second set of sprites, prefab objects or builders is
		// made.
		if (cards != null)
			return;
		// The rank comes from i % 13 and the suit letter from i / 13: i = 0 gives "AS", i = 14
		// gives "2H", i = 51 gives "KC".
		cards = Enumerable.Range(0, 52).Select(i => Named<Sprite>("A 2 3 4 5 6 7 8 9 10 J Q K".Split(' ')[i % 13] + "SHDC"[i / 13])).ToArray();
		// LoadAll on this path returns 53 objects: the sheet named Laysix_Cards first, then the 52
		// cards, so card i sits at index i + 1.
		Resources.Add("Textures/Laysix_Cards", new[] { Named<Object>("Laysix_Cards") }.Concat(cards).ToArray());
		// Resources.Add marks GameObjects as assets: they leave activeInHierarchy, get no Update,
		// are not found by Find and survive every LoadScene.
		Resources.Add("Prefabs/Star", new GameObject("Star"));
		effects = Enumerable.Range(0, 9).Select(i => new GameObject("PrizeEffect" + i)).ToArray();
		Resources.Add("Prefabs/PrizeEffects", effects);
		foreach (GameObject effect in effects)
		{
			// The effects are already assets, so these scripts get no Awake here; Instantiate
			// copies them with their life-cycle flags cleared, so each clone wakes on its own.
			effect.AddComponent<ParticleSystem>();
			effect.AddComponent<CFX_AutoStopLoopedEffect>();
			effect.AddComponent<CFX_AutoDestructShuriken>();
		}
		chips = Enumerable.Range(0, 6).Select(i => Named<Sprite>("Chip" + i)).ToArray();
		avatars = Enumerable.Range(0, 4).Select(i => Named<Sprite>("Avatar" + i)).ToArray();
		buzzer = new[] { Named<Sprite>("BuzzerOn"), Named<Sprite>("BuzzerOff") };
		cardBack = Named<Sprite>("CardBack");
		// The last clip is named Music, the same string Sound gives every AudioManager as bgmName.
		clips = new[] { "PlaceBet", "RemoveBet", "CardRotate", "CollectBets", "Music" }.Select(Named<AudioClip>).ToArray();
		// The builders are only stored here; each one runs later, when LoadScene is called with
		// its name.
		SceneManager.AddScene(Menu, BuildMenu);
		SceneManager.AddScene(LevelSelect, BuildLevelSelect);
		SceneManager.AddScene(Table, BuildTable);
	}

	public static void BuildMenu()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject menu = new GameObject("Menu");
		AudioManager audio = Sound(menu, false);
		audio.soundSwitch0 = Add<Toggle>("SoundOn");
		audio.soundSwitch1 = Add<Toggle>("SoundOff");
		// Both toggles call ControllSound on every change, whatever the new value.
		audio.soundSwitch0.onValueChanged.AddListener(on => audio.ControllSound());
		audio.soundSwitch1.onValueChanged.AddListener(on => audio.ControllSound());
		audio.toggleBg = Add<Image>("SoundBackground");

		MenuController controller = menu.AddComponent<MenuController>();
		// There are four lock objects, each with a Distance text as its only child, and unlockTxts
		// keeps their order, which Program prints.
		controller.unlockLevelButtons = Enumerable.Range(0, 4).Select(i => new GameObject("Lock" + i)).ToArray();
		controller.unlockTxts = controller.unlockLevelButtons.Select(l => Add<Text>("Distance", l.transform)).ToArray();
		controller.SelectionCircle = new GameObject("SelectionCircle");
		controller.avatars = avatars;
		controller.avatarObj = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The loop variable is copied because a for-loop has one variable for all iterations;
			// a lambda capturing i would see 4 after the loop. card, level and chip below exist
			// for the same reason.
			int index = i;
			GameObject avatar = controller.avatarObj[i] = Add<Image>("Avatar" + i).gameObject;
			// Each avatar button calls ChangeDp with its index first, then moves the selection
			// circle onto that avatar.
			On(avatar.AddComponent<Button>(), () => { controller.ChangeDp(index); controller.MoveSelectionCircle(avatar); });
		}
		controller.displayAvatar = Add<Image>("PlayerAvatar").gameObject;
		controller.selectedAvatar = Add<Image>("SelectedAvatar");
		controller.totalcaash = Add<Text>("Cash");
		controller.totalCashBonusPanel = Add<Text>("BonusPanelCash");
		controller.levelTxt = Add<Text>("Level");
		controller._ParticleEffects = new[] { new GameObject("Particles") };

		SceneLoader loader = menu.AddComponent<SceneLoader>();
		loader.menuPanel = new GameObject("MenuPanel");
		GameObject bonusPanel = new GameObject("BonusPanel");
		// The bonus panel starts inactive, so its cards and texts can't be found by
		// GameObject.Find while it stays so; Program reaches the cards through sixCardImg instead.
		bonusPanel.SetActive(false);
		On(Add<Button>("Play"), () => loader.LoadScene(LevelSelect));

		GameManager game = menu.AddComponent<GameManager>();
		game.sixCardImg = new Image[6];
		for (int i = 0; i < 6; i++)
		{
			int card = i;
			game.sixCardImg[i] = Add<Image>("BonusCard" + i, bonusPanel.transform);
			game.sixCardImg[i].sprite = cardBack;
			game.sixCardImg[i].gameObject.AddComponent<Animator>().enabled = false;
			On(game.sixCardImg[i].gameObject.AddComponent<Button>(), () => game.OnClickCard(card));
		}

		DailyReward reward = menu.AddComponent<DailyReward>();
		reward.rewardPanel = new GameObject("RewardPanel");
		reward.rewardCountDown = Add<Text>("RewardCountDown");
		reward.claimButton = Pulsing("Claim");
		reward.bonusButton = Pulsing("Bonus");
		reward.rewardWobble = reward.claimButton.GetComponent<Wobble>();
		// The Bonus button hands the inactive bonus panel to the loader's OptionsPanel.
		On(reward.bonusButton, () => loader.OptionsPanel(bonusPanel));

		RewardPoints points = menu.AddComponent<RewardPoints>();
		points.pointTxt = Add<Text>("Points", bonusPanel.transform);
		points.rewardTypeTxt = Add<Text>("RewardType", bonusPanel.transform);
		// RewardPoints receives the same two Text objects as MenuController, so text written by
		// either script shows in both.
		points.totalCashTxtCurPanel = controller.totalCashBonusPanel;
		points.totalCashTxtMainPanel = controller.totalcaash;
		points.bonusButon = reward.bonusButton;

		menu.AddComponent<CanScaler>().canScalers = new[] { Add<CanvasScaler>("Canvas") };
		InAppPurchase shop = menu.AddComponent<InAppPurchase>();
		Text price = Add<Text>("Price");
		price.text = "4.99";
		// PurchaseItem receives the Price text object itself, whose text was set to 4.99 just
		// above.
		On(Add<Button>("Buy"), () => shop.PurchaseItem(price));
		new GameObject("Spinner").AddComponent<RotateObj>();
	}

	public static void BuildLevelSelect()
	{
		// No camera is built here, and LoadScene destroys the menu's, so Camera.main finds none in
		// this scene.
		LevelMenuController levels = new GameObject("LevelMenu").AddComponent<LevelMenuController>();
		levels._TotalCash = Add<Text>("Cash");
		levels._PlayerAvathar = Add<Image>("PlayerAvatar");
		levels._Avathars = avatars;
		levels._LevelButton = new Button[4];
		levels._LevelPlayButtonText = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			int level = i;
			levels._LevelButton[i] = Add<Button>("Level" + i);
			levels._LevelPlayButtonText[i] = Add<Text>("Label", levels._LevelButton[i].transform);
			// LevelIndex runs before SceneLoader, so the chosen index is set by the time the table
			// is requested.
			On(levels._LevelButton[i], () => { levels.LevelIndex(level); levels.SceneLoader(Table); });
		}
	}

	public static void BuildTable()
	{
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject table = new GameObject("Table");
		AudioManager audio = Sound(table, true);
		GameManager game = table.AddComponent<GameManager>();
		game.avatars = avatars;
		game.displayAvatar = Add<Image>("PlayerAvatar").gameObject;
		game.exitPanel = new GameObject("ExitPanel");
		game.exitPanel.SetActive(false);
		game.sixCardSpr = new SpriteRenderer[6];
		for (int i = 0; i < 6; i++)
		{
			game.sixCardSpr[i] = Add<SpriteRenderer>("Card" + i);
			game.sixCardSpr[i].sprite = cardBack;
			game.sixCardSpr[i].gameObject.AddComponent<Animator>().enabled = false;
			game.sixCardSpr[i].gameObject.AddComponent<DisplayCard>();
		}

		// Face fields across the top, the four suit rows under them, the special fields at the bottom.
		Transform faces = new GameObject("GeneralColliders").transform;
		Transform suits = new GameObject("SuitColliders").transform;
		Transform specials = new GameObject("SpecialColliders").transform;
		// Boxes are 130 wide on a 140-unit column pitch, so neighbours keep a 10-unit gap; the
		// face row spans x = 140 to 1820 at y = 1000.
		for (int j = 1; j <= 13; j++)
			Field(j.ToString(), "FaceCards", faces, j, 1000);
		for (int s = 1; s <= 4; s++)
		{
			Transform suit = new GameObject(s.ToString()).transform;
			suit.SetParent(suits);
			for (int j = 1; j <= 13; j++)
				Field(j.ToString(), "SuitCards", suit, j, 900 - 110 * s);
		}
		for (int k = 1; k <= 6; k++)
			Field(k.ToString(), "SpecialCards", specials, 2 * k, 200);

		BetManager bets = new GameObject("Bets").AddComponent<BetManager>();
		bets._PrizeWonEffects = effects;
		bets._CashWonTextTitle = Add<Text>("CashWonTitle");
		bets._CashWonTextScore = Add<Text>("CashWonScore");
		bets._BonusWonTextScore = Add<Text>("BonusWonScore");
		bets._BonusNameText = Add<Text>("BonusName");
		bets.audioManager = audio;
		bets.leveltxt = Add<Text>("Level");
		bets.chipTrans = new Button[6];
		for (int i = 0; i < 6; i++)
		{
			int chip = i;
			bets.chipTrans[i] = Add<Button>("ChipButton" + i);
			bets.chipTrans[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, 0);
			// The label is the chip button's only child, which is why Program reads it through
			// GetChild(0).
			Add<Text>("Label", bets.chipTrans[i].transform);
			On(bets.chipTrans[i], () => bets.OnChipClicked(chip));
		}
		bets.selectedRectObj = new GameObject("SelectedChip");
		bets.buzzerBoxes = new[] { new GameObject("SixCardBuzzer"), new GameObject("HigherBuzzer") };
		bets.buzzerSpr = new[] { Add<Image>("Buzzer0"), Add<Image>("Buzzer1") };
		bets.buzzerLabels = new[] { Add<Text>("BuzzerLabel0"), Add<Text>("BuzzerLabel1") };
		bets.buzzerOnOff = buzzer;
		bets.buzzers = new[] { Add<Toggle>("BuzzerToggle0"), Add<Toggle>("BuzzerToggle1") };
		// isOn is set before any listener is added, so this starting value can't reach
		// OnBuzzerChanged through them.
		bets.buzzers[0].isOn = true;
		foreach (Toggle toggle in bets.buzzers)
			toggle.onValueChanged.AddListener(on => bets.OnBuzzerChanged());
		bets.wonCashText = Add<Text>("WonCash");
		bets.totalCashTxt = Add<Text>("Cash");
		// On returns its button, so each field is filled and its click registered in one step;
		// Draw and Sort call GameManager, Repeat and Collect call BetManager.
		bets.drawBut = On(Add<Button>("Draw"), game.OnDraw);
		bets.repeatBut = On(Add<Button>("Repeat"), bets.OnRepeat);
		bets.sortBut = On(Add<Button>("Sort"), game.Sort);
		bets.resetBut = On(Add<Button>("Collect"), bets.OnReset);
		bets.defaultCardSpr = cardBack;
		bets.pokerChipSpr = chips;
	}

	/// <summary>A betting field: a tagged box at column x, height y, holding the two hidden chips of its tracks.</summary>
	static void Field(string name, string tag, Transform parent, int x, int y)
	{
		GameObject field = new GameObject(name);
		field.transform.SetParent(parent);
		field.tag = tag;
		// The position is set after SetParent and is a world point, so x and y give the box's
		// centre: column 3 of the 680 row is (420, 680).
		field.transform.position = new Vector3(140 * x, y, 0);
		// OverlapPoint tests a point within half this size each way: ±65 on x and ±50 on y from
		// the centre.
		field.AddComponent<BoxCollider2D>().size = new Vector2(130, 100);
		for (int track = 0; track < 2; track++)
		{
			// Each field holds two hidden track chips, Chip0 then Chip1, both showing chips[0],
			// each with a disabled Wobble and an Amount text child.
			SpriteRenderer chip = Add<SpriteRenderer>("Chip" + track, field.transform);
			chip.gameObject.SetActive(false);
			chip.sprite = chips[0];
			chip.gameObject.AddComponent<Wobble>().enabled = false;
			chip.gameObject.AddComponent<PokerChip>().defaultSpr = chips[0];
			Add<TextMesh>("Amount", chip.transform);
		}
	}

	static AudioManager Sound(GameObject owner, bool isGameScene)
	{
		owner.AddComponent<AudioSource>();
		owner.AddComponent<AudioSource>();
		AudioManager audio = owner.AddComponent<AudioManager>();
		audio.isGameScene = isGameScene;
		audio.bgmName = "Music";
		audio.audioClips = clips;
		return audio;
	}

	static Button Pulsing(string name)
	{
		Button button = Add<Button>(name);
		// Every pulsing button carries a Wobble with restrict set.
		button.gameObject.AddComponent<Wobble>().restrict = true;
		return button;
	}

	static T Named<T>(string name) where T : Object, new()
	{
		return new T { name = name };
	}

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		// With no parent the object is a root, so the next LoadScene destroys it; a parented
		// object goes with its parent.
		go.transform.SetParent(parent);
		return go.AddComponent<T>();
	}

	static Button On(Button button, UnityAction onClick)
	{
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>Runs frames of FrameTime each.</summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.RunFrame(FrameTime);
	}

	/// <summary>A tap on the screen: pressed for one frame, released on the next.</summary>
	public static void Tap(Vector3 at)
	{
		// In the first frame the button is newly held, so GetMouseButtonDown is true; in the
		// second it is released, so GetMouseButtonUp is true. Each tap costs two frames.
		Input.SetState(at, true);
		Frames(1);
		Input.SetState(at, false);
		Frames(1);
	}
}
