/*
 * Pause panel with no members of its own; all its behavior comes from Panel.
 */
using UnityEngine;

public class PanelPause : Panel
{
}
