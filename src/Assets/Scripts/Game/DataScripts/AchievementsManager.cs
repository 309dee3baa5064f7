using UnityEngine;

public class AchievementsManager : ScriptableObject {

    public AhiveInMenu[] AhiveInMenu;


    public void ShowAchivments()
    {

    }

    public void RefreshAchivments()
    {
        
        for (int i = 0; i < PlayerData.achievementsDataConteiner.achievementsData.Count; i++)
        {
            AchievementsData AD = PlayerData.achievementsDataConteiner.achievementsData[i];
            AhiveInMenu Aim = AhiveInMenu[i];
            if (AD.gotReward)
                Aim.SetGotRew(AD);
            else if (AD.itsGot)
                Aim.SetGot(AD);
            else
            {
                switch (AD.achiveEnum)
                {
                    case AchiveEnum.buyPoOneCar:
                        break;
                    case AchiveEnum.buyBodyKits:
                        break;
                    case AchiveEnum.allTrechCar:
                        break;
                    case AchiveEnum.oneUpto20:
                        break;
                    case AchiveEnum.winsTrech:
                        break;
                    case AchiveEnum.winsMonster:
                        break;
                    case AchiveEnum.giveBomb:
                        break;
                    case AchiveEnum.allUp10:
                        break;
                    case AchiveEnum.kill99enemy:
                        break;
                    case AchiveEnum.deadDrowning:
                        break;
                    default:
                        break;
                }
            }
        }

    }

}
