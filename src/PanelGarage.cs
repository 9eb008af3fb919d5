using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Linq;
using System;
using AldaRix;

public class PanelGarage : PanelSinglenton<PanelGarage>
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableUser scriptableUser = null;
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[Header("UI")]
	[SerializeField] Image imageTier = null;
	[SerializeField] List<Sprite> imagesTier = null;
	[SerializeField] Text textCurrentCoins = null;
	[SerializeField] RawImage imageRawVehicle = null;
	[SerializeField] Button buttonRigth = null;
	[SerializeField] Button buttonLeft = null;
	[SerializeField] GameObject bikeHolder = null;
	[SerializeField] PanelStatsDisplay bikestats = null;
	[SerializeField] Sprite spriteSelectEnglish = null;
	[SerializeField] Sprite spriteSelectedEnglish = null;
	[SerializeField] Sprite spriteSelectSpanish = null;
	[SerializeField] Sprite spriteSelectedSpanish = null;
	[Header("PANELS")]
	[SerializeField] PanelOpener panelBuyBike = null;
	#endregion

	private int accelerationLevels;
	private int speedLevels;
	private int brakeLevels;
	private int handlinglevels;
	private int currentBikeIndex;

	public string greenColor = "#0CF552FF";
	private GameObject currentBike;
	private TouchAndDragCharacter drag;

	#region Methods built-in

	void Start()
	{
		// The garage opens on the saved selected car.
		ShowBike(scriptableUser.CustomizeData.SelectedCar);

	}

	void Update()
	{
		ShowCoins();
	}
	#endregion

	#region Methods

	//realiza mostragem de informações
	private void ShowCoins()
	{
		textCurrentCoins.text = scriptableUser.Currencies.Coins.ToString();
	}

	private void ShowBikes(string bike)
	{
		ShowBike(bike);
	}

	/*LÓGICA DOS BOTÕES DE PASSAR MOTOS
	* LÓGICA DO LOOP:
	* SOMAR OU SUBTRAIR O INDEX ATUAL 
	* CASO O ÍNDICE SE TORNE MENOR QUE 0, RECEBE O INDEX MÁXIMO DO ARRAY
	* CASO SE TORNE MAIOR QUE O MÁXIMO DO ARRAY, RECEBE 0
	*/
	public void NextBike(int index)
	{
		// The argument is subtracted, so 1 steps back and -1 steps forward.
		int number = currentBikeIndex - index; //using this so that -- and ++ don't conflict

		//checking to see if the number is less then 0
		if (number < 0)
		{
			// Wrapping clamps instead of taking a remainder. With 5 cars, 0 - 1 gives 4 and 4 + 1
			// gives 0, and larger steps also land on the last or first car.
			number = scriptableLocal.Cars.Count - 1;
		}

		//checking to see if it past the limit of the array
		else if (number > scriptableLocal.Cars.Count - 1)
		{
			number = 0;
		}

		//setting the bike
		ShowBike(scriptableLocal.Cars.ElementAtOrDefault(number).Id);
	}

	/// <summary>
	/// MÉTODOS PARA VERIFICAÇÃO DA MOTO ATUAL E MOSTRAGEM DE SUAS INFORMAÇÕES NA PANEL DE INFORMAÇÕES
	/// </summary>
	/// <param name="index"></param>
	public void ShowBike(string index)
	{
		//destroying the current bike
		if (currentBike != null)
			Destroy(currentBike);

		// For an unknown id the old model is still removed and nothing replaces it.
		// currentBikeIndex then keeps its old value.
		CarData newBike = scriptableLocal.Cars.FirstOrDefault(b => b.Id == index);

		if (newBike != null)
		{
			// The model prefab must be at "Cars/" plus the car id under a Resources folder.
			currentBike = Instantiate(Resources.Load<GameObject>("Cars/" + newBike.Id), bikeHolder.transform);
			currentBike.transform.localPosition = Vector3.zero;
			currentBike.transform.localScale = Vector3.one;
			// The model is kinematic so physics cannot move it in the showroom.
			currentBike.GetComponent<Rigidbody>().isKinematic = true;

			// A fresh drag component is added to each new model, so drag always refers to the car
			// on show.
			drag = currentBike.AddComponent<TouchAndDragCharacter>();
			drag.touchDragPanel = imageRawVehicle.GetComponent<RectTransform>();
			drag.childs.Add(currentBike.transform);
			drag.InitTouchAndDrag();

			// The position in the Cars list is kept so NextBike, SelectBike and OnBuyBikeClick act
			// on the car on show.
			currentBikeIndex = scriptableLocal.Cars.IndexOf(newBike);

			SetBikeStats(newBike);
		}

	}

	//método para rotacionar o carro ao clicar na seta para esquerda
	public void RotateLeft()
	{
		drag.RotateLeft();
	}

	//método para rotacionar o carro ao clicar na seta para direita
	public void RotateRight()
	{
		drag.RotateRight();
	}

	//método para travar a rotação do carro ao arrastar o dedo na UI
	public void PauseRotate()
	{
		drag.AllowDragging = false;
	}

	/// <summary>
	/// Método asssociado ao botão adquirir/selecionar veloculo
	/// no menu customize
	/// </summary>
	public void SelectBike()
	{
		scriptableUser.CustomizeData.SelectedCar = scriptableLocal.Cars.ElementAtOrDefault(currentBikeIndex).Id;

		// Only Spanish and English swap the sprite. Other languages keep whatever sprite the
		// button already had.
		if(LanguageManager.ActiveLanguage == SystemLanguage.Spanish)
		{
			//mudanca ingles/Spanish
			bikestats.actionBox1.sprite = spriteSelectedSpanish;
		}

		if (LanguageManager.ActiveLanguage == SystemLanguage.English)
		{
			//mudanca ingles/Spanish
			bikestats.actionBox1.sprite = spriteSelectedEnglish;
		}

		// The selection is saved at once so it survives a restart.
		scriptableUser.Save();
	}

	public void SetBikeStats(CarData index)
	{
		//seting bike prices
		bikestats.bikeSoftCost.text = index.Price.ToString();

		//SETA INFORMAÇÕES DO ADQUIRIDO/SELECIONADO
		if (scriptableUser.CustomizeData.SelectedCar == index.Id)
		{
			if (LanguageManager.ActiveLanguage == SystemLanguage.Spanish)
			{
				//mudanca ingles/Spanish
				bikestats.actionBox1.sprite = spriteSelectedSpanish;
			}

			if (LanguageManager.ActiveLanguage == SystemLanguage.English)
			{
				//mudanca ingles/Spanish
				bikestats.actionBox1.sprite = spriteSelectedEnglish;
			}

			bikestats.actionBox1.gameObject.SetActive(true);
			bikestats.actionBox2.gameObject.SetActive(false);

			// mudando a cor do botão
			bikestats.actionBox1.color = Color.white;
			bikestats.actionBox1.GetComponent<Button>().interactable = false;
		}

		else if (scriptableUser.CustomizeData.MyCars.FirstOrDefault(b => b == index.Id) != null)
		{
			if (LanguageManager.ActiveLanguage == SystemLanguage.Spanish)
			{
				//mudanca ingles/Spanish
				bikestats.actionBox1.sprite = spriteSelectSpanish;
			}

			if (LanguageManager.ActiveLanguage == SystemLanguage.English)
			{
				//mudanca ingles/Spanish
				bikestats.actionBox1.sprite = spriteSelectEnglish;
			}

			bikestats.actionBox1.gameObject.SetActive(true);
			bikestats.actionBox2.gameObject.SetActive(false);

			bikestats.actionBox1.GetComponent<Button>().interactable = true;
		}

		else
		{
			bikestats.actionBox1.gameObject.SetActive(false);
			bikestats.actionBox2.gameObject.SetActive(true);
		}

		//setting the tiers
		imageTier.sprite = imagesTier.ElementAtOrDefault((int)index.Tiers);
	}

	//método que será chamado ao clicar no botão adquirir

	public void OnBuyBikeClick()
	{
		panelBuyBike.OpenPopup();
		// The popup receives the id of the car currently on show.
		panelBuyBike.popup.GetComponent<PanelBuyCar>().SetUp(scriptableLocal.Cars.ElementAtOrDefault(currentBikeIndex).Id);
	}
	#endregion
}
