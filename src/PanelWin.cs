/*
 * Win screen: on Start it works out the coins earned in the match, adds them to the user's total,
 * and saves. It then shows the reward and the player's goals. It also stops the current sound and
 * asks IntertialManager to show interstitials.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelWin : Panel
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableUser scriptableUser;
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [Header("UI")]
    [SerializeField]
    private Text textCoins;

    [SerializeField]
    private Text textGols;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per instance, so the reward is added once each time the panel is
        // created.
        ShowCoins();
        SoundManager.Instance.StopSound();
        IntertialManager.Instance.ShowIntertials();
    }

    void ShowCoins()
    {
        int points = 0;
        int coins = 0;

        points = GamePlayManager.Instance.GetScore(GamePlayManager.Instance.Player.PlayerTeam);

        if (scriptableLocal.GamePlay.GameMode == GameMode.BATTLE)
        {
            coins = scriptableLocal.GamePlay.CoinsBattle;
        }
        else if (scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
        {
            // League pays per goal; for example CoinsPerGoal 10 and 3 goals give 30 coins. Any
            // mode other than BATTLE or LEAGUE pays 0.
            coins = scriptableLocal.GamePlay.CoinsPerGoal * points;
        }

        scriptableUser.Currencies.Coins += coins;
        scriptableUser.Save();

        textCoins.text = coins.ToString();
        // The "00" format pads to two digits, so 3 goals show as "03".
        textGols.text = points.ToString("00");
    }
}
