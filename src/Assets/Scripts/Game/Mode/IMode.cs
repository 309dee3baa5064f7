/*
 * Contract for a game mode: Init takes the starting list of CarHP entries and UpdatePlayerList a
 * later one; ModeType names the modes.
 */
using System.Collections.Generic;
namespace Assets.Scripts.Game.Mode
{
    public interface IMode
    {
        void Init(List<CarHP> carList);
        void UpdatePlayerList(List<CarHP> carList);
    }

    public enum ModeType
    {
        Bomb,
        Airplane
    }
}
