/*
 * Options panel: shows the coin count each frame and switches the active language between English
 * and Spanish through LanguageManager. The button for the active language is made
 * non-interactable, so only the other one can be clicked. This state is synced on OnEnable and
 * after each click.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRix;
public class PanelOptions : Panel
{
    [SerializeField]
    ScriptableUser scriptableUser;

    [SerializeField]
    private Text textCoins;

    [SerializeField]
    private Button buttonEnglish;
    [SerializeField]
    private Button buttonSpanish;

    // Update is called once per frame
    void Update()
    {
        ShowCoins();
    }

    void ShowCoins()
    {
        textCoins.text = scriptableUser.Currencies.Coins.ToString();
    }

    private void OnEnable()
    {
        // Runs each time the panel is shown, so the buttons match a language that may have been
        // set elsewhere.
        CheckLenguaje();
    }

    public void OnEnglishButtonClicked()
    {
        LanguageManager.ActiveLanguage = SystemLanguage.English;
        CheckLenguaje();
    }

    public void OnSpanishButtonClicked()
    {
        LanguageManager.ActiveLanguage = SystemLanguage.Spanish;
        CheckLenguaje();
    }

    public void CheckLenguaje()
    {
        switch (LanguageManager.ActiveLanguage)
        {
            case SystemLanguage.Spanish: //spanish
                ToggleButtons(true);
                break;
            case SystemLanguage.English: //english
                ToggleButtons(false);
                break;

            // Any other language leaves both buttons as they were.
            default: //not selected language
                Debug.Log("Nothing Lenguage");
                break;
        }
    }

    /// <summary>
    /// true makes English clickable and Spanish not; false does the reverse.
    /// </summary>
    void ToggleButtons(bool active)
    {
        buttonEnglish.interactable = active;
        buttonSpanish.interactable = !active;
    }

}
