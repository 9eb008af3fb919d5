using UnityEngine;
using System.Linq;
using System;
using UnityEngine.Events;

/// <summary>
/// classe para spawnar a fase da partida
/// </summary>
public class StageManager : MonoBehaviour
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[SerializeField] ScriptableUser scriptableUser = null;
	[Header("EVENTS")]
	[SerializeField] UnityEvent onStage = null;
	#endregion

	private StageBehaviour stage;

	#region Methods built-in
	void Start()
	{
		CheckLevel();
	}
	#endregion

	#region Methods

	/// <summary>
	/// Método para checar o level
	/// </summary>
	private void CheckLevel()
	{
		// BATTLE spawns a random world; LEAGUE spawns the one the player picked. Any other mode
		// spawns nothing and never fires onStage.
		if (scriptableLocal.GamePlay.GameMode == GameMode.BATTLE)
		{
			// Random.Range with ints excludes the max, so the index runs from 0 to Count - 1.
			World level = scriptableLocal.Worlds.ElementAtOrDefault(UnityEngine.Random.Range(0, scriptableLocal.Worlds.Count));

			// The random pick is written back as the selected stage, so later reads of
			// SelectedStage name the world that was spawned.
			scriptableUser.WorldData.SelectedStage = level.WorldName;

			LoadLevels(level);
		}

		else if (scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
		{
			// If no world matches the saved name, level is null here.
			World level = scriptableLocal.Worlds.FirstOrDefault(l => l.WorldName == scriptableUser.WorldData.SelectedStage);

			LoadLevels(level);
		}
	}

	/// <summary>
	/// Método para carregar as fases
	/// </summary>
	private void LoadLevels(World level)
	{
		int indexLevel = scriptableLocal.Worlds.IndexOf(level);

		if (scriptableLocal.Worlds.ElementAtOrDefault(indexLevel) == null)
		{
			// A world that is no longer listed falls back to the first one, which becomes the selection.
			indexLevel = 0;
			scriptableUser.WorldData.SelectedStage = scriptableLocal.Worlds.ElementAtOrDefault(indexLevel).WorldName;
			scriptableUser.Save();

			// The prefab must sit under a Resources folder at "Stages/" followed by the world
			// name.
			CheckCurrentStageSelected("Stages/" + scriptableLocal.Worlds.ElementAtOrDefault(indexLevel).WorldName);
		}

		else
		{
			CheckCurrentStageSelected("Stages/" + scriptableLocal.Worlds.ElementAtOrDefault(indexLevel).WorldName);
		}
	}

	/// <summary>
	/// Método para checar o level atualmente selecionado
	/// </summary>
	private void CheckCurrentStageSelected(string worldid)
	{
		stage = Instantiate(Resources.Load<GameObject>(worldid), transform.position, transform.rotation).GetComponent<StageBehaviour>();

		// This fires only after the stage exists, so listeners can rely on it being spawned.
		onStage.Invoke();
	}
	#endregion
}
