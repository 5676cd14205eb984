/*
 * Holds the shared PlayerDataKey string constant.
 */
using UnityEngine;


public class GameConst
{
    public const string PlayerDataKey = "PlayerDataKey";
}
