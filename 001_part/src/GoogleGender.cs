/*
 * Gender values: Unknown is 0, Male is 1 and Female is 2.
 */
using UnityEngine;

public enum GoogleGender 
{
    Unknown = 0,
    Male    = 1,
    Female  = 2,  
}
