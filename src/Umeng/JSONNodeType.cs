/*
 * Enumerates seven JSON node kinds with explicit values 1 to 7, so no member equals 0.
 */
using System;

namespace Umeng 
{
    public enum JSONNodeType
    {
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7,
    }
}
