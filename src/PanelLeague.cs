/*
 * Builds the paged level selector on start, adding one level button per world to ScrollSnap pages
 * and opening a new page whenever the current one holds maxLevelsPerPage buttons. Worlds missing
 * from the user's Myworlds get the locked setup. It also points the selected stage at the last
 * unlocked world and refreshes the coin text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using NMPO;
using System.Linq;

public class PanelLeague : Panel
{
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableUser scriptableUser = null;
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[Header("UI")]
	[SerializeField] ScrollSnap scrollRectLevels = null;
	[SerializeField] GridLayoutGroup pagePrefab = null;
	[SerializeField] Button buttonLevel = null;
	/// <summary>
	/// Range keeps a page between 1 and 8 buttons; with 8 and 19 worlds the pages get 8, 8 and 3
	/// buttons.
	/// </summary>
	[Header("PROPERTIES")][Range(1, 8)][SerializeField] int maxLevelsPerPage = 8;
	[SerializeField] Text textCoins = null;
	Transform currentPage = null;

	void Start()
	{
		CheckIfIntancePage();
	}

	void Update()
	{
		ShowCoins();
	}

	void ShowCoins()
	{
		textCoins.text = scriptableUser.Currencies.Coins.ToString();
	}

	private void SnapTo(ScrollRect scrollRect, RectTransform target)
	{
		// For snapping Immediately
		Canvas.ForceUpdateCanvases();

		//Calculations
		Vector2 snapTo = (Vector2)scrollRect.transform.InverseTransformPoint(scrollRect.content.position) - (Vector2)scrollRect.transform.InverseTransformPoint(target.position);
	}

	void CheckIfIntancePage()
	{
		// Level numbers start at 1 and follow the order of scriptableLocal.Worlds.
		int currentLevel = 1;
		if (currentPage == null)
		{
			LayoutElement page = Instantiate(pagePrefab).GetComponent<LayoutElement>();
			currentPage = page.transform;
			scrollRectLevels.PushLayoutElement(page);
		}

		foreach (var level in scriptableLocal.Worlds)
		{
			if (currentPage.childCount >= maxLevelsPerPage) //Check if page and create a new one to instance Levels if there is no more space
			{
				LayoutElement page = Instantiate(pagePrefab).GetComponent<LayoutElement>();
				currentPage = page.transform;
				scrollRectLevels.PushLayoutElement(page);
			}

			PanelLevel newLevel = Instantiate(buttonLevel, currentPage).GetComponent<PanelLevel>();

			// Null here means the world's name isn't in Myworlds, which picks the locked branch
			// below.
			string worldUnlocked = scriptableUser.WorldData.Myworlds.FirstOrDefault(s => s == level.WorldName);

			if (worldUnlocked != null)//checking if the world is unlocked, worlds that arent will be locked
			{
				newLevel.SetUp(false, false, 0, level.WorldName, currentLevel);
			}

			else//locked
			{
				newLevel.SetUp(true, false, 0, level.WorldName, currentLevel);
			}

			//update
			string lastStage = scriptableUser.WorldData.Myworlds.LastOrDefault();

			// This runs on every pass but always gives the last entry of Myworlds, and leaves the
			// selection alone when the user owns no worlds.
			if (lastStage != null)
			{
				scriptableUser.WorldData.SelectedStage = lastStage;
			}

			currentLevel++;
		}

		// destroy the last instantiated page if it has no child
		foreach (Transform page in scrollRectLevels.GetComponent<ScrollRect>().content)
		{
			// A page can end up empty, e.g. when Worlds is empty and the page made before the loop
			// gets no buttons.
			if (page.childCount == 0)
			{
				Destroy(page.gameObject);
			}
		}
	}
}
