/*
 * Fills one leaderboard row from a zero-based rank. It shows name, score and a one-based rank, and
 * picks a badge sprite from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PanelUserLeaderBoard : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> badges;

    [SerializeField]
    private Text textName;
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Text textRank;

    [SerializeField]
    private Image imageBadge;

    public void ShowInfo(int rank, string name, string score)
    {
        textName.text = name;
        textScore.text = score;
        // Rank 0 is shown as "1".
        textRank.text = (rank + 1).ToString();
        if (rank == 0 || rank == 1 || rank == 2)
        {
            // The top three ranks each get their own badge, from indexes 0 to 2;
            // ElementAtOrDefault gives null, so no sprite, when the list is too short.
            imageBadge.sprite = badges.ElementAtOrDefault(rank);
        }
        else
        {
            // Every rank from 3 onward shares the badge at index 3; for example rank 5 shows "6"
            // with that badge.
            imageBadge.sprite = badges.ElementAtOrDefault(3);
        }
    }
}
