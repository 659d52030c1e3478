/*
 * Gender values: Female is 0, Male is 1 and Unknown is 2. These numbers differ from GoogleGender,
 * which uses Unknown 0 and Female 2.
 */
using UnityEngine;

public enum GoogleGenger
{
    Unknown = 2,
    Male    = 1,
    Female  = 0,  
}
