/*
 * Rating panel: the player picks a star count, the matching star images light up, and a rating of
 * three or more opens the app's Google Play page. It also shows the coin count each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelRate : Panel
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableUser scriptableUser;

    [SerializeField]
    ScriptableLocal scriptableLocal;

    [Header("UI")]
    [SerializeField]
    private Text textCoins;

    [Header("URI")]
    [SerializeField]
    private string iosGameURI;

    [Header("UI")]
    [SerializeField]
    private List<Image> starImageList;

    /// <summary>
    /// Defaults to five stars, so Rate opens the store if no star was picked.
    /// </summary>
    int stars = 5;

    // Update is called once per frame
    void Update()
    {
        ShowCoins();
    }

    void ShowCoins()
    {
        textCoins.text = scriptableUser.Currencies.Coins.ToString();
    }

    private void OpenGameURI()
    {
        Application.OpenURL($"https://play.google.com/store/apps/details?id={Application.identifier}");
    }

    public void SetActiveStarCount(int starCount)
    {
        // starCount is a zero-based index, so index 2 gives a rating of 3.
        stars = starCount + 1;

        foreach (Image image in starImageList)
        {
            image.color = Color.black;
        }

        // Lights stars 0 through starCount; for example starCount 2 whitens the first three
        // images. If starCount is past the end, all of them light up.
        for (int i = 0; i < starImageList.Count; i++)
        {
            starImageList[i].color = Color.white;

            if (i == starCount)
                break;
        }
    }

    public void Rate()
    {
        if (stars >= 3)
        {
            OpenGameURI();
            // Set only when the store page has been opened.
            scriptableLocal.Rate.RateShow = 1;
        }
    }

}
