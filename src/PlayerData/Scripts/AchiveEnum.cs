/// <summary>
/// Achievement identifiers with explicit values 0 to 9, so an int cast to or from this enum keeps
/// meaning the same achievement even if members are reordered.
/// </summary>
public enum AchiveEnum
{
    buyPoOneCar             = 0,
    buyBodyKits             = 1,
    allTrechCar             = 2,
    oneUpto20               = 3,
    winsTrech               = 4,
    winsMonster             = 5,
    giveBomb                = 6,
    allUp10                 = 7,
    kill99enemy             = 8,
    deadDrowning            = 9
}
