/*
 * Keeps a one-to-one mapping between opcode strings and message types in two dictionaries, so
 * either can be looked up from the other. AddMapping ignores nulls and refuses, with a warning, an
 * opcode or type already present, so the first registration wins. Lookups return null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageMapping
{
    private IDictionary<string, Type> _opCodeKeyMap = new Dictionary<string, Type>();
    private IDictionary<Type, string> _classKeyMap = new Dictionary<Type, string>();

    public void AddMapping(string opCode, Type messageType)
    {
        if (opCode == null || messageType == null)
        {
            return;
        }

        // Both checks run before either Add, so the two dictionaries never hold one side of a pair
        // without the other.
        if (_opCodeKeyMap.ContainsKey(opCode))
        {
            Debug.LogWarningFormat("[MessageMapping] AddMapping opCode exists: {0}", opCode);
            return;
        }

        if (_classKeyMap.ContainsKey(messageType))
        {
            Debug.LogWarningFormat("[MessageMapping] AddMapping messageType exists: {0}", messageType);
            return;
        }

        _opCodeKeyMap.Add(opCode, messageType);
        _classKeyMap.Add(messageType, opCode);
    }

    public string GetMessageOpCode(Type messageClass)
    {
        if (_classKeyMap.ContainsKey(messageClass))
        {
            return _classKeyMap[messageClass];
        }

        return null;
    }

    public Type GetMessageClass(string opCode)
    {
        if (_opCodeKeyMap.ContainsKey(opCode))
        {
            return _opCodeKeyMap[opCode];
        }

        return null;
    }

    public void dump()
    {
    }
}
