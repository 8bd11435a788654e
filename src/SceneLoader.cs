/*
 * Button handlers for menu navigation: they load a scene by name or swap a given panel with the
 * shared menuPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public GameObject menuPanel;
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void GoBack(GameObject paneltoDisable)
    {
        paneltoDisable.SetActive(false);
        menuPanel.SetActive(true);
    }

    public void Cancel(GameObject paneltoDisable)
    {
        // Unlike GoBack, this leaves menuPanel as it is.
        paneltoDisable.SetActive(false);
    }

    public void OptionsPanel(GameObject paneltoEnable)
    {
        paneltoEnable.SetActive(true);
        menuPanel.SetActive(false);
    }
}
