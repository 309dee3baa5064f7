/*
 * Keeps the achievement menu in step with saved progress. RefreshAchivments walks PlayerData's
 * achievement list and updates the menu item at the same index, marking it rewarded or earned;
 * achievements with neither flag leave their item unchanged.
 */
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
            AchievementsData achievement = PlayerData.achievementsDataConteiner.achievementsData[i];
            // Items are paired by position, so AhiveInMenu needs at least as many entries as the
            // data list, or this throws an index exception.
            AhiveInMenu inMenu = AhiveInMenu[i];
            // gotReward is checked first, so an entry flagged both rewarded and got shows only the
            // rewarded state.
            if (achievement.gotReward)
                inMenu.SetGotRew(achievement);
            else if (achievement.itsGot)
                inMenu.SetGot(achievement);
            else
            {
                switch (achievement.achiveEnum)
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
