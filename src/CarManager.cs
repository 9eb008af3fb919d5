/*
 * Instantiates every car for a match from "Cars/" prefabs in Resources and records each one in the
 * cars list. InstanceCars places the user's selected car first, then one CPU enemy at the stage's
 * StartEnemy point. In LEAGUE mode it also fills the blue and red AI start points. Only the
 * player's car is handed to CameraFollow and GamePlayManager. CPU cars have their MovementSpeed
 * divided by EnemiesDifficult. The list backs FreeZeAllCars and the Cars property.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using System.Linq;

public class CarManager : Singleton<CarManager>
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;

    [SerializeField]
    ScriptableUser scriptableUser;


    [Header("EVENTS")]
    [SerializeField]
    UnityEvent onCar;
    [SerializeField]
    UnityEvent onCarAI;

    private static Action<PlayerController> cn;

    [Header("PARAMETERS")]
    [SerializeField]
    [Range(1, 3)]
    float EnemiesDifficult = 1f;



    [Header("CARS")]
    [SerializeField]
    List<PlayerController> cars = new List<PlayerController>();


    public void FreeZeAllCars()
    {
        // Covers every car spawned so far, the player's included.
        cars.ForEach(c => c.FreezeCar(true));
    }

    public void InstanceCars()
    {
        // The player's car is placed at StageBehaviour's Start point, searches for the ball, and
        // joins the stage's PlayerTeam.
        CheckCurrentCarsSelected(scriptableUser.CustomizeData.SelectedCar, StageBehaviour.Instance.PlayerTeam, FinderType.BALL);

        
        CheckCarsEnemySelected(StageBehaviour.Instance.StartEnemy, StageBehaviour.Instance.EnemyTeam, FinderType.BALL);


        if (scriptableLocal.GamePlay.GameMode == GameMode.LEAGUE)
        {
            // Both AI teams search for players rather than for the ball.
            CheckCarsAISelected(StageBehaviour.Instance.BlueAIStarPoints, Team.BLUE, FinderType.PLAYER);
            CheckCarsAISelected(StageBehaviour.Instance.RedAIStarPoints, Team.RED, FinderType.PLAYER);
        }
    }



    void CheckCurrentCarsSelected(string id, Team team, FinderType finder)
    {
        // The selected id must match a CarData entry, because the lookup's result is dereferenced
        // with no null check.
        PlayerController currentcar = Instantiate(Resources.Load<GameObject>("Cars/" + scriptableLocal.Cars.FirstOrDefault(t => t.Id == id).Id), StageBehaviour.Instance.Start.localPosition, StageBehaviour.Instance.Start.localRotation).GetComponent<PlayerController>();

        CameraFollow.Instance.Player = currentcar.gameObject;

        // GamePlayManager later reads this car's team to decide win, lose or draw.
        GamePlayManager.Instance.AssignPlayer(currentcar);

        currentcar.Playertype = PlayerType.PLAYER;

        currentcar.PlayerTeam = team;

        currentcar.FinderType = finder;

        cars.Add(currentcar);

        onCar.Invoke();
    }


    void CheckCarsEnemySelected(Transform startpoints, Team team, FinderType finder)
    {
        List<CarData> availableCars = new List<CarData>(scriptableLocal.Cars);
        int random = UnityEngine.Random.Range(0, availableCars.Count);

        // The lookup returns the first entry whose Id equals the drawn entry's Id, so with
        // duplicate ids the earliest one is chosen.
        CarData car = availableCars.FirstOrDefault(t => t.Id == availableCars.ElementAt(random).Id);
        availableCars.Remove(car);



        PlayerController currentcar = Instantiate(Resources.Load<GameObject>("Cars/" + car.Id),
            startpoints.localPosition,
            startpoints.localRotation).GetComponent<PlayerController>();

        currentcar.Playertype = PlayerType.CPU;

        currentcar.PlayerTeam = team;

        currentcar.FinderType = finder;

        // This division runs once on each new instance, so the prefab's own speed is not changed.
        currentcar.MovementSpeed /= EnemiesDifficult;

        cars.Add(currentcar);

        onCarAI.Invoke();

    }


    void CheckCarsAISelected(Transform[] startpoints, Team team, FinderType finder)
    {

        // A fresh copy is made for each call, so the blue and red teams draw from the full list
        // independently and can share models.
        List<CarData> availableCars = new List<CarData>(scriptableLocal.Cars);

        for (int i = 0; i < startpoints.Length; i++)
        {
            int random = UnityEngine.Random.Range(0, availableCars.Count);

            CarData car = availableCars.FirstOrDefault(t => t.Id == availableCars.ElementAt(random).Id);
            // Removing the drawn car keeps every start point within one team on a different model,
            // which needs at least as many cars as start points.
            availableCars.Remove(car);

            PlayerController currentcar = Instantiate(Resources.Load<GameObject>("Cars/" + car.Id),
           startpoints[i].localPosition,
             startpoints[i].localRotation).GetComponent<PlayerController>();

            currentcar.Playertype = PlayerType.CPU;

            currentcar.PlayerTeam = team;

            currentcar.FinderType = finder;

            currentcar.MovementSpeed /= EnemiesDifficult;

            cars.Add(currentcar);


        }

        // onCarAI fires once per team rather than once per car.
        onCarAI.Invoke();
    }

    public List<PlayerController> Cars
    {
        get
        {
            return this.cars;
        }
    }

}
