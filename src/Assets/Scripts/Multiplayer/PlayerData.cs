/*
 * Declares two enums naming a player's cause of death and a mission type.
 */
using System;
using UnityEngine;

public enum CauseOfDeath
{
    drowning,
    bomb,
    enemy
}

[Serializable]
public enum MissionType
{
    random,
    carrer
}
