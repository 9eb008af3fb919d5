/*
 * Tutorial panel whose only behavior is to refresh the coin label each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : Panel
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableUser scriptableUser;
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [Header("UI")]
    [SerializeField]
    private Text textCoins;

    // Update is called once per frame
    void Update()
    {
        ShowCoins();
    }

    void ShowCoins()
    {
        textCoins.text = scriptableUser.Currencies.Coins.ToString();
    }
}
