/*
 * Keeps one bomb moving among the living cars. SetBomb creates the bomb on first use, hands it to
 * a randomly chosen living car and restarts its timer with that car's bot flag. Init places the
 * first bomb and hooks SetBomb onto the pass action, the random-reassign action and the bomb's own
 * BombBoWAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    public class ModeBomb : MonoBehaviour, IMode
    {
        public Action<CarHP> GetBombAction;
        public Action GetRandomBombAction;
        [SerializeField] Bomb _bombPrf;


        /// <summary>
        /// Rebuilt from the game manager's car list on every read, so each use in SetBomb reflects
        /// the current alive flags. This is why the list passed to Init or UpdatePlayerList is not
        /// needed.
        /// </summary>
        List<CarHP> _livePlayersList =>
            GameManager.instance.carList.Select(player => player.GO.GetComponent<CarHP>())
                .Where(playerCar => playerCar.alive).ToList();

        [SerializeField]
        public Bomb CurrentBomb { get; private set; }


        public void Init(List<CarHP> carList)
        {
            SetBomb();

            GetBombAction += SetBomb;
            GetRandomBombAction += SetBomb;
        }

        public void UpdatePlayerList(List<CarHP> carList)
        {
        }

        [ContextMenu("SetBomb")]
        public void SetBomb()
        {
            // A lone survivor receives no bomb.
            if (_livePlayersList.Count == 1) return;

            if (CurrentBomb == null)
            {
                CurrentBomb = Instantiate(_bombPrf);
                // Subscribed only when the bomb is created, so the handler is attached once.
                CurrentBomb.BombBoWAction += SetBomb;
            }

            // Integer Range excludes the maximum, so with 3 living cars the index is 0, 1 or 2.
            int playerNumber = UnityEngine.Random.Range(0, _livePlayersList.Count);

            _livePlayersList[playerNumber].GetBomb(CurrentBomb);

            CurrentBomb.ResetTimer(_livePlayersList[playerNumber].isBot);
        }

        /// <summary>
        /// Passes the bomb straight to the given car; if that car is dead, it falls back to a
        /// random living car.
        /// </summary>
        void SetBomb(CarHP player)
        {
            if (player.alive)
            {
                player.GetBomb(CurrentBomb);
                CurrentBomb.ResetTimer(player.isBot);
            }
            else
            {
                SetBomb();
            }
        }
    }
}
