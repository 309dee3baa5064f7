/*
 * Builds a match. SpawnPlayer loads saved data, instantiates the prefab matching the current car
 * at spawnPoints[0] and records its class. SpawnEnemy then places seven random cars of that class
 * at spawnPoints 1 to 7. Each car is added to GameManager's carList. SetStats later walks that
 * list, giving the player stats from saved upgrades and body kits, and giving bots stats from the
 * current level. SetStereringType switches the player's control mode and its on-screen controls.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.Mode;

using UnityEngine;

namespace Assets.Scripts.Game
{
    public class SpawnManager : MonoBehaviour
    {
        public GameObject[] enemyDemolichPrefabs;
        public GameObject[] enemyMonsterTrackprefabs;
        public GameObject[] enemyTrackPrefabs;
        public CarHP[] playerPrefabs;

        public Transform[] spawnPoints;

        /// <summary>
        /// Set only by SpawnPlayer, so SpawnEnemy must run after it.
        /// </summary>
        CarClass curCarClass;

        public GameObject RB;
        public GameObject LB;
        public GameObject whell;

        public List<CarInList> carList
        {
            get { return GameManager.instance.carList; }
        }

        public void SpawnPlayer()
        {
            PlayerData.instance.LoadData();
            curCarClass = PlayerData.carInformation.curCarClass;

            Debug.Log(PlayerData.carInformation.currentCar);
            Debug.Log(PlayerData.carInformation.curCarClass);

            GameObject curentPlayerPref = null;
            // There is no break, so the last prefab with a matching name wins; with no match
            // curentPlayerPref stays null and Instantiate throws.
            foreach (CarHP playerPref in playerPrefabs)
            {
                if (playerPref.carNameEbobo == PlayerData.carInformation.currentCar.carNameEbobo)
                {
                    curentPlayerPref = playerPref.gameObject;
                }

            }
            GameObject player = Object.Instantiate(curentPlayerPref, spawnPoints[0].position, spawnPoints[0].rotation);
            // When carList starts empty the player lands at index 0, which SetStats uses for the
            // camera and playerTransform.
            carList.Add(new CarInList(player, player.GetComponent<CarHP>(), 1, false, PlayerData.carInformation.curCarClass, PlayerData.carInformation.currentCar.type));
        }

        public void SpawnEnemy()
        {
            GameObject[] targetCarPrefab = null;
            // Any other class leaves targetCarPrefab null, and the loop below throws.
            switch (curCarClass)
            {
                case CarClass.derbu:
                    targetCarPrefab = enemyDemolichPrefabs;
                    break;
                case CarClass.monsterTrack:
                    targetCarPrefab = enemyMonsterTrackprefabs;
                    break;
                case CarClass.tracks:
                    targetCarPrefab = enemyTrackPrefabs;
                    break;
            }

            // Needs at least eight spawn points: the player uses 0 and the enemies use 1 to 7.
            for (int i = 0; i < 7; i++)
            {
                GameObject targetRandomCarPrefab = targetCarPrefab[Random.RandomRange(0, targetCarPrefab.Length)];
                GameObject car = Object.Instantiate(targetRandomCarPrefab, spawnPoints[i + 1].position, spawnPoints[i + 1].rotation);
                // Enemies are registered with the player's class and car type, so SetBotStat takes
                // their base stats from the player's own car entry.
                carList.Add(new CarInList(car, car.GetComponent<CarHP>(), 1, false, PlayerData.carInformation.curCarClass, PlayerData.carInformation.currentCar.type));
            }

        }

        /// <summary>
        /// The value is saved before it is applied: 1 shows the wheel, 2 steers by accelerometer, 3
        /// shows left and right buttons, and other values change nothing here.
        /// GameManager.playerTransform must already hold the player car.
        /// </summary>
        public void SetStereringType(int i)
        {
            PlayerData.steeringType = i;
            PlayerData.instance.SaveData();

            var playerRCC = GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>();

            if (PlayerData.steeringType == 1)
            {
                playerRCC.steeringWheelControl = true;
                playerRCC.useAccelerometerForSteer = false;
                RB.SetActive(false);
                LB.SetActive(false);
                whell.SetActive(true);

            }
            else if (PlayerData.steeringType == 2)
            {
                playerRCC.steeringWheelControl = false;
                playerRCC.useAccelerometerForSteer = true;
                RB.SetActive(false);
                LB.SetActive(false);
                whell.SetActive(false);

            }
            else if (PlayerData.steeringType == 3)
            {
                playerRCC.useAccelerometerForSteer = false;
                playerRCC.steeringWheelControl = false;
                RB.SetActive(true);
                LB.SetActive(true);
                whell.SetActive(false);

            }
        }

        public void SetStats()
        {
            Debug.Log(11111);
            foreach (CarInList car in carList)
            {
                Debug.Log(car.carHP.isBot);
                if (!car.carHP.isBot)
                {
                    // Uses carList[0] rather than car, so this points at the player only when the
                    // player was spawned first.
                    GameManager.instance.RCCcam.playerCar = carList[0].GO.transform;
                    GameManager.instance.playerTransform = carList[0].GO.transform;
                    SetPlayerStat(car);
                    SetStereringType(PlayerData.steeringType);

                }
                else
                {
                    SetBotStat(car);

                }
            }
            GameManager.instance.SetUpSliders();
        }

        private void SetPlayerStat(CarInList carinlist)
        {
            Debug.Log(carinlist.carType);
            Debug.Log(carinlist.carClass);
         
           // Stat slots as used here are 0 damage, 1 acceleration, 2 health, 3 top speed and 4
           // braking; each upgrade level adds 30.
           BodyKits kits = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass).bodyKits;
        CarInfo carInfo = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass);
                

            // Example: porogi 2, button 1, base health 500 and upgrade 3 give 700 + 150 + 500 + 90
            // = 1440.
            int healpoint = (int)(kits.porogi * 350 + kits.button * 150 + carInfo.originalSats[2] + carInfo.Upgrades[2] * 30);

            // Example: base 100 and upgrade 2 give 160, so 1.2 × 160 = 192, plus 160 × 3 front ×
            // 0.03 = 14.4 truncated to 14, for a total of 206.
            int damage = (int)(1.2f * (carInfo.originalSats[0] + carInfo.Upgrades[0] * 30) + (int)((carInfo.originalSats[0] + carInfo.Upgrades[0] * 30f) * (kits.front * 0.03f)));

            int accel = (int)(carInfo.originalSats[1] + carInfo.Upgrades[1] * 30);

            int stoping = (int)(carInfo.originalSats[4] + carInfo.Upgrades[4] * 30);

            int maxSpeed = (int)(carInfo.originalSats[3] + carInfo.Upgrades[3] * 30);

            Debug.Log("Player stat = " + healpoint + "||" + damage + "||" + accel + "||" + stoping);

            carinlist.carHP.StartCar(healpoint, damage, accel, stoping, maxSpeed, carinlist, kits);

        }

        private void SetBotStat(CarInList carinlist)
        {


            // Bots ignore saved progress: the level's upgradesLevel goes on every stat and
            // bodyKitsLevel on all three kits.
            var level = GameManager.instance.tackManager.CurrentLevel;
            int upgrades = level.upgradesLevel;
            BodyKits kits = new BodyKits();
            kits.button = level.bodyKitsLevel;
            kits.front = level.bodyKitsLevel;
            kits.porogi = level.bodyKitsLevel;
            CarInfo carInfo = PlayerData.carInformation.GetCarOfType(carinlist.carType, carinlist.carClass);

            int healpoint = (int)(kits.porogi * 350 + kits.button * 150 + carInfo.originalSats[2] + upgrades * 30);

            int damage = (int)(1.2f * (carInfo.originalSats[0] + upgrades * 30) + (int)((carInfo.originalSats[0] + upgrades * 30f) * (kits.front * 0.03f)));

            int accel = (int)(carInfo.originalSats[1] + upgrades * 30);

            int stoping = (int)(carInfo.originalSats[4] + upgrades * 30);

            int maxSpeed = (int)(carInfo.originalSats[3] + upgrades * 30);

            carinlist.carHP.StartCar(healpoint, damage, accel, stoping, maxSpeed, carinlist, kits);

        }
    }
}
