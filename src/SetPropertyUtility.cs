/*
 * Setter helpers that assign a new value only when it differs, and report whether anything changed
 * so callers can skip redundant updates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SetPropertyUtility
{
    public static bool SetColor(ref Color currentValue, Color newValue)
    {
        // Channels are compared exactly, so even a tiny float difference counts as a change.
        if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
            return false;
        currentValue = newValue;
        return true;
    }
    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
    {
        if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
            return false;
        currentValue = newValue;
        return true;
    }
    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        // Two nulls count as equal, and a null current value with a non-null new one is a change;
        // otherwise the current value's Equals decides.
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
            return false;
        currentValue = newValue;
        return true;
    }
}
