using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Classe para administrar as interfaces de gameplay
/// </summary>
public class PanelGamePlay : Singleton<PanelGamePlay>
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[Header("UI")]
	[SerializeField] Text textTime = null;
	[SerializeField] Text textRedScore = null;
	[SerializeField] Text textBlueScore = null;
	[Header("EVENTS")]
	[SerializeField] UnityEvent onTimeFinished = null;
	#endregion

	#region Methods built-in
	void Start()
	{
		InitTime();
	}

	void Update()
	{
		ShowTime();
		ShowScores();
	}
	#endregion

	#region Methods

	/// <summary>
	/// Método para inicializar o time
	/// </summary>
	private void InitTime()
	{
		// Modes other than LEAGUE and BATTLE keep the timer's active state from the scene.
		if (scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
		{
			textTime.gameObject.SetActive(true);
		}

		else if (scriptableLocal.GamePlay.GameMode == GameMode.BATTLE)
		{
			textTime.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Método para mostrar o tempo da partida
	/// </summary>
	private void ShowTime()
	{
		// The text is still updated every frame while hidden in BATTLE.
		textTime.text = TimeHelper.FloatToTime(Singleton<GamePlayManager>.Instance.GameTime, "#00:00");
	}

	/// <summary>
	/// Método para mostrar os gols
	/// </summary>
	private void ShowScores()
	{
		// Goals are padded to two digits: 3 shows as "03" and 12 as "12". Values above 99 show in
		// full.
		textRedScore.text = Singleton<GamePlayManager>.Instance.RedTeamGoals.ToString("00");
		textBlueScore.text = Singleton<GamePlayManager>.Instance.BlueTeamGoals.ToString("00");
	}
	#endregion
}
