/*
 * Four single-bit cloth slot flags that combine with OR; for example, FIRST|THIRD is 5.
 */
using UnityEngine;

using System;

[Flags]
public enum CLOTH_INDEX_TYPE
{
    FIRST = 0x01, 

    SECOND = 0x02,

    THIRD = 0x04, 

    FOURTH = 0x08,

}
