/*
 * Runs a repeating airplane launch cycle while airplane mode is current. Each pass waits 30 s,
 * creates the airplane on first use and reuses it afterwards, starts it, raises the takeoff alarm,
 * then waits 60 s, so launches come every 90 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Mode
{
    public class ModeAirplane : MonoBehaviour, IMode
    {
        [SerializeField] GameObject _airplanePrf;
        public Airplane CurrentAirplane { get; private set; }

        List<CarHP> _livePlayersList;


        IEnumerator StartAirplane;

        public void Init(List<CarHP> carList)
        {
            _livePlayersList = carList;
            StartAirplane = crLaunchAirplane();
            StartCoroutine(StartAirplane);
        }



        public void UpdatePlayerList(List<CarHP> carList)
        {
            _livePlayersList = carList;
        }

        private IEnumerator crLaunchAirplane()
        {
            // The mode is checked only once per 90-second pass, so a mode change ends the loop
            // after the current pass finishes.
            while (GameManager.instance.ManagerMode.CurrentMode == ModeType.Airplane)
            {
                Debug.Log("запуск1");
                // Realtime waits ignore Time.timeScale, so a paused game does not delay the
                // launch.
                yield return new WaitForSecondsRealtime(30);
                Debug.Log("запуск2");

                if (CurrentAirplane == null)
                    CurrentAirplane = Instantiate(_airplanePrf).GetComponentInChildren<Airplane>();

                CurrentAirplane.Init();
                GameManager.instance.storyManager.EventAlarm(StoryManager.AlarmEventName.planeGoFly);
                yield return new WaitForSecondsRealtime(60);
            }
        }
    }
}
