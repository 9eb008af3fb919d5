/*
 * Runs the popup that buys one car with coins: SetUp finds the car by id and takes the garage
 * panel, then OnClickBuySoft checks the balance, pays, saves and closes, or raises onNoCurrencies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;

public class PanelBuyCar : Panel
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[SerializeField] ScriptableUser scriptableUser = null;
	[Header("CAR")]
	[SerializeField] CarData car = null;
	[Header("EVENTS")]
	[SerializeField] UnityEvent onNoCurrencies = null;
	#endregion

	private PanelGarage panelGarage;

	#region Methods

	/// <summary>
	/// Método para setar o carro a ser comprado
	/// </summary>
	public void SetUp(string bikeIndexToBuy)
	{
		car = scriptableLocal.Cars.FirstOrDefault(b => b.Id == bikeIndexToBuy);

		panelGarage = PanelSinglenton<PanelGarage>.Instance;
	}

	/// <summary>
	/// SETA O CARRO COMO COMPRADO USANDO SOFT CURRENCY
	/// </summary>
	public void OnClickBuySoft()
	{
		// An unknown id leaves car null, so the click does nothing and the popup stays open.
		if(car != null)
		{
			if(scriptableUser.Currencies.Coins >= car.Price)
			{
				scriptableUser.CustomizeData.MyCars.Add(car.Id);

				if (panelGarage != null)
				{
					// The id is added to MyCars first, so SetBikeStats after SelectBike shows the
					// car as owned and selected.
					panelGarage.SelectBike();
					panelGarage.SetBikeStats(car);
				}

				scriptableUser.Currencies.Coins -= car.Price;
				scriptableUser.Save();
			}

			else
				onNoCurrencies.Invoke();

			Close();
		}
	}
	#endregion
}
