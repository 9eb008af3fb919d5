using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// classe para mostrar o painel de perder a partida
/// </summary>
public class PanelDead : Panel
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	#endregion

	#region Methods built-in
	void Start()
	{
		// Each dead panel instance adds one to the death counter. No ad is shown here.
		ShowIntertialForDead();

		Singleton<SoundManager>.Instance.StopSound();
	}
	#endregion

	#region Methods

	/// <summary>
	/// Método para contar as mortes do player usadas para o intertial
	/// </summary>
	private void ShowIntertialForDead()
	{
		// The count lives on the shared ScriptableLocal asset, so it carries over between matches.
		scriptableLocal.Ad.DeadsAd++;
	}
	#endregion
}
