/*
 * Languages valued 1 to 4, with NOTHING at 0 and END at 5 on either side of the four real entries.
 */
using UnityEngine;

public enum LANGUAGE {
    NOTHING = 0,
    KOREAN = 1,
    ENGLISH = 2,
    CHINESE = 3,
    JAPANESE = 4,

    END = 5,
}
