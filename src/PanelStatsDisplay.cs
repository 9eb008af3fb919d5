/*
 * Holds UI references for one bike's cost, two action boxes and its portrait.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStatsDisplay : MonoBehaviour
{
    public Text bikeSoftCost;
    public Image actionBox1;
    public Image actionBox2;
    public Image bikePotrait;

}
