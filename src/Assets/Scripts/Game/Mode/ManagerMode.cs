/*
 * Starts the selected game mode with the living cars and keeps that mode's player list current as
 * cars die. Init stores the mode, gives the bomb or airplane component the living cars, and
 * subscribes RemoveDeathPlayer to PlayerDeathAction, which callers invoke when a car dies. A human
 * death triggers the game manager's lose action, and a bot death rebuilds the list. Each build of
 * the list also fires the win action once a single car remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    public class ManagerMode : MonoBehaviour
    {
        public ModeBomb BombMode;
        public ModeAirplane AirplaneMode;

        public Action<CarHP> PlayerDeathAction;
        public ModeType CurrentMode;

        [ContextMenu("Init")]
        public void Init(ModeType typeMode = ModeType.Bomb)
        {
            CurrentMode = typeMode;

            switch (typeMode)
            {
                case ModeType.Bomb:
                    BombMode.Init(GetCars());
                    break;
                case ModeType.Airplane:
                    AirplaneMode.Init(GetCars());
                    break;
                default:
                    // An unsupported mode throws here, before the death handler is subscribed.
                    throw new ArgumentOutOfRangeException("typeMode", typeMode, null);
            }

            PlayerDeathAction += RemoveDeathPlayer;
        }

        private void RemoveDeathPlayer(CarHP car)
        {
            if (!car.isBot)
            {
                if (GameManager.instance.PlayerLoseAction != null)
                    GameManager.instance.PlayerLoseAction();
            }
            else
            {
                // A bot death only refreshes the list, but that rebuild is also where a winner is
                // detected.
                UpdateCarList();
            }
        }

        private void UpdateCarList()
        {
            switch (CurrentMode)
            {
                case ModeType.Bomb:
                    BombMode.UpdatePlayerList(GetCars());
                    break;
                case ModeType.Airplane:
                    AirplaneMode.UpdatePlayerList(GetCars());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        static List<CarHP> GetCars()
        {
            var carList = GameManager.instance.carList;
            // Maps each car-list entry's GameObject to its CarHP and keeps only those still alive.
            var livingPlayersCars = carList.Select(player => player.GO.GetComponent<CarHP>())
                .Where(playerCar => playerCar.alive).ToList();

            // Exactly one living car means a single survivor. Win fires as a side effect of
            // building the list, even when the list is built from Init; zero survivors fire
            // nothing.
            if (livingPlayersCars.Count == 1)
            {
                if (GameManager.instance.PlayerWinAction != null)
                    GameManager.instance.PlayerWinAction();
            }

            return livingPlayersCars;
        }
    }
}
