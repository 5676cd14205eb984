/*
 * Provides a static entry point that takes a callback name and a dictionary of message values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ATAdWrapper {

    public static void InvokeCallback(string callback, Dictionary<String, object>  msgDict) {

    }
}
