/*
 * A second language list of six names in alphabetical order, numbered 0 to 5. Its values do not
 * line up with LANGUAGE; for example, Chinese is 0 here and 3 there.
 */
using UnityEngine;

public enum Language
{
    Chinese,    // 중국
    English,    // 영어
    French,     // 프랑스
    Korean,     // 한국
    Russian,    // 러시아
    Spanish     // 스페인
}
