/*
 * Main menu panel: loads the user's saved data on Start and writes the coin count to its label on
 * every frame. It also stores the chosen game mode and opens the leaderboard popup through a
 * PanelOpener.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMain : Panel
{
    [SerializeField]
    ScriptableUser scriptableUser;

    [SerializeField]
    ScriptableLocal scriptableLocal;

    [SerializeField]
    private Text textCoins;

    [Header("PANELS")]
    [SerializeField]
    PanelOpener panelLeaderBoard;

    // Start is called before the first frame update
    void Start()
    {
        LoadData();
    }

    // Update is called once per frame
    void Update()
    {
        ShowCoins();
    }

    public void ChangeMode(int mode)
    {
        // The int is cast straight to GameMode, so it has to match one of that enum's values.
        scriptableLocal.GamePlay.GameMode = (GameMode)mode;
    }

    void ShowCoins()
    {
        textCoins.text = scriptableUser.Currencies.Coins.ToString();
    }

    void LoadData()
    {
        scriptableUser.Load();
    }

    public void ShowLeaderBoard()
    {
        panelLeaderBoard.OpenPopup();
    }
}
