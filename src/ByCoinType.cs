/*
 * Named purchase tiers, each with an explicit integer value that the enum keeps.
 */
using UnityEngine;

public enum ByCoinType
{
    FreeAdmission = 25,
    RMB_5 = 110, 
    RMB_8 = 250,
    RMB_10 = 450,
    RMB_18 = 1100,
}
