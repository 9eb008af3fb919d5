using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;
using NMPO;

/// <summary>
/// classe para administrar a leaderboard (ranking)
/// </summary>
public class PanelLeaderBoard : Panel
{
	#region Variables inspector
	[Header("SCRIPTABLE")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[SerializeField] ScriptableUser scriptableUser = null;
	[Header("UI")]
	[SerializeField] ScrollRect scrollRectLeaderBoard = null;
	[SerializeField] Text textCoins = null;
	[SerializeField] PanelUserLeaderBoard panelUserLeaderBoard = null;
	[Header("EVENTS")]
	[SerializeField] UnityEvent onRequestLeaderBoard = null;
	[SerializeField] UnityEvent onSuccessLeaderBoard = null;
	#endregion

	#region Methods built-in

	private void OnEnable()
	{
		onRequestLeaderBoard.Invoke();

		ShowLeaderBoard();
	}

	void Update()
	{
		ShowCoins();
	}
	#endregion

	#region Methods

	/// <summary>
	/// Método para mostrar as moedas
	/// </summary>
	private void ShowCoins()
	{
		textCoins.text = scriptableUser.Currencies.Coins.ToString();
	}

	/// <summary>
	/// Método export para mostrar o ranking(leaderboard)
	/// </summary>
	private void ShowLeaderBoard()
	{
		// Scores are fetched first, then all their user ids in one batch to get display names.
		Social.LoadScores(scriptableLocal.LeadeboardId, scores =>
		{
			var userIds = new List<string>();

			if (scores.Length > 0)
			{
				foreach (var score in scores)
				{
					userIds.Add(score.userID);
				}

				Social.LoadUsers(userIds.ToArray(), users =>
				{
					var index = 0;

					foreach (var score in scores)
					{
						// Users are matched to scores by id; LoadUsers may return fewer, in any order.
						var user = users.FirstOrDefault(u => u.id == score.userID);
						string userName = user != null ? user.userName : "**unk_" + score.userID + "**";

						Debug.Log(index + userName);

						// ShowInfo fills the template before Instantiate, so each clone copies
						// that row's data. The template itself keeps the last row's values.
						panelUserLeaderBoard.ShowInfo(index, userName, score.formattedValue);

						Instantiate(panelUserLeaderBoard, scrollRectLeaderBoard.content);

						index++;
					}
				});
			}

			else
			{
				// With no scores, no rows are added.
				Debug.Log("No scores loaded");
			}

			onSuccessLeaderBoard.Invoke();
		});
	}

	void LoadUsersAndDisplay(ILeaderboard lb)
	{
		// coletar usuários IDs que deverão carregar
		List<string> userIds = new List<string>();

		foreach (IScore score in lb.scores)
		{
			Debug.Log("Users: " + score.userID);

			userIds.Add(score.userID);
		}

		// carregar usuários antes de mostrar o leaderboard, dessa forma
		// os nomes dos usuários estarão na cache e já estarão disponíveis
		// para ser mostrado no leaderboard

		Social.LoadUsers(userIds.ToArray(), users =>
		{
			var index = 0;

			foreach (var score in lb.scores)
			{
				var user = users.FirstOrDefault(u => u.id == score.userID);
				string userName = user != null ? user.userName : "**unk_" + score.userID + "**";

				Debug.Log(index + userName);

				panelUserLeaderBoard.ShowInfo(index, userName, score.formattedValue);

				Instantiate(panelUserLeaderBoard, scrollRectLeaderBoard.content);

				index++;
			}

			return;
		});

		onSuccessLeaderBoard.Invoke();
	}
	#endregion
}
