/*
 * Shows saved cash and avatar when the level menu starts, then labels each level button Play or
 * with its price, disabling unaffordable, never-opened levels. LevelIndex stores the chosen level
 * and SceneLoader switches scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelMenuController : MonoBehaviour
{
    int pTotalCash;
    /// <summary>
    /// Price per level index, with index 0 free; it needs at least as many entries as
    /// _LevelPlayButtonText, as must _LevelButton.
    /// </summary>
    int[] pCashNeedToUnlockLevel = new int[] { 0, 50000, 500000, 5000000, 5000000, 5000000, 5000000, 5000000 };
    public Text _TotalCash;
    public Image _PlayerAvathar;
    public Sprite[] _Avathars;
    public Text[] _LevelPlayButtonText;
    public Button[] _LevelButton;

    // Use this for initialization
    void Start()
    {
        _TotalCash.text = (PlayerPrefs.GetInt("TotalCash") + "$");
        pTotalCash = PlayerPrefs.GetInt("TotalCash");
        _PlayerAvathar.sprite = _Avathars[PlayerPrefs.GetInt("PlayerDp")];

        for (int i = 0; i < _LevelPlayButtonText.Length; i++)
        {
            // With 60000 cash, indexes 0 and 1 open and index 2 (500000) stays locked, unless
            // LevelIndex once stored its flag.
            if (pTotalCash >= pCashNeedToUnlockLevel[i] || PlayerPrefs.GetInt("Level" + i) == 1)
            {
                _LevelPlayButtonText[i].text = "Play";
            }
            else
            {
                // A locked level shows its price and cannot be pressed.
                _LevelButton[i].interactable = false;
                _LevelPlayButtonText[i].text = pCashNeedToUnlockLevel[i] + "$";
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SceneLoader(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    
    public void LevelIndex(int LevelIndex)
    {
        // LevelNum is one-based, so index 0 saves 1, while the zero-based Level flag keeps that
        // level playable even if cash later drops.
        PlayerPrefs.SetInt("LevelNum", LevelIndex + 1);
        PlayerPrefs.SetInt("Level"+LevelIndex, 1);
    }
}
