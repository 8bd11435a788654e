/*
 * Drives the main menu from PlayerPrefs: LoadPrefs, run from Awake and after a reset, seeds
 * first-run cash and shows the level, cash and chosen avatar. It also hides the lock overlays of
 * reached levels and fills the cash-gap labels. ChangeDp and MoveSelectionCircle handle avatar
 * picks. ResetPrefs wipes saved data but keeps the level and timing keys, then reloads this menu
 * and the AudioManager on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuController : MonoBehaviour {

    public GameObject[] _ParticleEffects;
    public GameObject[] unlockLevelButtons;
    public Text[] unlockTxts;
    public GameObject SelectionCircle;
    AudioManager audioManager;
    public Sprite[] avatars;
    public GameObject[] avatarObj;
    public GameObject displayAvatar;
    public Image selectedAvatar;

    int curDpIndex;
    int totalCash;
    public Text totalcaash;
    public Text totalCashBonusPanel;

    

    public Text levelTxt;
    void Awake()
    {
        // ResetPrefs calls into this component, so an AudioManager must sit on this same
        // GameObject.
        audioManager = GetComponent<AudioManager>();
        LoadPrefs();
    }

    public void ChangeDp(int index)
    {
        // PlayerDp is read back by LoadPrefs and by the level menu's avatar; index must be within
        // avatars.
        PlayerPrefs.SetInt("PlayerDp", index);
        displayAvatar.GetComponent<Image>().sprite = avatars[index];
        selectedAvatar.sprite = avatars[index];
    }

    public void MoveSelectionCircle(GameObject parent)
    {
        SelectionCircle.transform.SetParent(parent.transform);
        // Zeroing anchoredPosition after reparenting puts the circle on the new parent's anchors,
        // so it sits on whichever avatar was picked.
        SelectionCircle.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
    }
    

    public void ResetPrefs()
    {
        // Only these keys are read before the wipe and written back; cash, avatar choice and level
        // flags are lost, and PlayerDp then reads as 0.
        int lastSeenDay = PlayerPrefs.GetInt("LastSeen_Day");
        int lastSeenMonth = PlayerPrefs.GetInt("LastSeen_Month");
        int lastBonusSeenDay = PlayerPrefs.GetInt("LastSeen_BonusDay");
        int lastBonusSeenMonth = PlayerPrefs.GetInt("LastSeen_BonusMonth");
        int levelNum = PlayerPrefs.GetInt("LevelNum");
        int lastSeenRewardhour = PlayerPrefs.GetInt("LastSeen_RewardHour");
        int lastSeenRewardMin = PlayerPrefs.GetInt("LastSeen_RewardMinute");
        int lastSeenBonushour = PlayerPrefs.GetInt("LastSeen_BonusHour");
        int lastSeenBonusMin = PlayerPrefs.GetInt("LastSeen_BonusMinute");

        // DeleteAll also clears "FirstTime", so the LoadPrefs below re-seeds 5000 starting cash and
        // keeps the level restored here.
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetInt("LevelNum", levelNum);

        PlayerPrefs.SetInt("LastSeen_Day", lastSeenDay);
        PlayerPrefs.SetInt("LastSeen_Month", lastSeenMonth);

        PlayerPrefs.SetInt("LastSeen_BonusDay", lastBonusSeenDay);
        PlayerPrefs.SetInt("LastSeen_BonusMonth", lastBonusSeenMonth);
        PlayerPrefs.SetInt("LastSeen_BonusHour", lastSeenBonushour);
        PlayerPrefs.SetInt("LastSeen_BonusMinute", lastSeenBonusMin);

        PlayerPrefs.SetInt("LastSeen_RewardHour", lastSeenRewardhour);
        PlayerPrefs.SetInt("LastSeen_RewardMinute", lastSeenRewardMin);

        LoadPrefs();
        audioManager.LoadPrefs();
    }

    void LoadPrefs()
    {
        // A missing key reads as 0, so this runs on the first launch and after any reset; the level
        // starts at 1 unless a reset has kept one.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("TotalCash", 5000);

            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("LevelNum", Mathf.Max(PlayerPrefs.GetInt("LevelNum"), 1));
        }

        int level = PlayerPrefs.GetInt("LevelNum");
        // A zero level is treated as 1; with level 3, elements 0 to 2 of unlockLevelButtons are
        // hidden, so that array needs at least LevelNum entries.
        level = level == 0 ? 1 : level;

        levelTxt.text = level.ToString();

        for (int i = 0; i < level; i++)
        {
            unlockLevelButtons[i].SetActive(false);
        }

        curDpIndex = PlayerPrefs.GetInt("PlayerDp");

        totalCash = PlayerPrefs.GetInt("TotalCash");
        totalcaash.text = totalCash.ToString() + " $";
        totalCashBonusPanel.text = totalcaash.text;
        // curDpIndex must be a valid index into both avatars and avatarObj.
        displayAvatar.GetComponent<Image>().sprite = avatars[curDpIndex];
        selectedAvatar.sprite = avatars[curDpIndex];
        MoveSelectionCircle(avatarObj[curDpIndex]);

        // The first four labels show the absolute gap to 0, 50000, 500000 and 5000000; with 60000
        // cash, label 1 reads 10000 $ and label 2 reads 440000 $. Later buttons keep their text,
        // and unlockTxts needs entries only up to index 3.
        for (int i = 0; i < unlockLevelButtons.Length; i++)
        {
            if (i == 0)
            {
                unlockTxts[i].text = Mathf.Abs(totalCash) + " $";
            }
            else if (i == 1)
            {
                unlockTxts[i].text = Mathf.Abs(totalCash - 50000) + " $";
            }
            else if (i == 2)
            {
                unlockTxts[i].text = Mathf.Abs(totalCash - 500000) + " $";
            }
            else if (i == 3)
            {
                unlockTxts[i].text = Mathf.Abs(totalCash - 5000000) + " $";
            }
        }
        
    }

    public void DisableParticles()
    {
        // Switches every effect together; EnableParticles below is the counterpart.
        for (int i = 0; i < _ParticleEffects.Length; i++)
        {
            _ParticleEffects[i].SetActive(false);
        }
    }
    public void EnableParticles()
    {
        for (int i = 0; i < _ParticleEffects.Length; i++)
        {
            _ParticleEffects[i].SetActive(true);
        }
    }
}
