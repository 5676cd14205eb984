/*
 * Holds two separate opcode tables: CsMapping turns a payload type into an opcode when sending,
 * ScMapping turns an opcode into a class when decoding replies.
 */
using System;
using UnityEngine;

public class TwoWayMessageMapping
{
    private MessageMapping _csMapping = new MessageMapping();
    private MessageMapping _scMapping = new MessageMapping();

    //收/发 同一消息号对应的消息类型可以不同。确定方向后，自动选用对应Mapping类
    public void AddMapping(string opCode, Type csMsgType, Type scMsgType)
    {
        // Each side accepts or rejects on its own, so a duplicate or null type on one side does
        // not stop the other from registering.
        _csMapping.AddMapping(opCode, csMsgType);
        _scMapping.AddMapping(opCode, scMsgType);
    }

    public MessageMapping CsMapping
    {
        get { return _csMapping; }
    }

    public MessageMapping ScMapping
    {
        get { return _scMapping; }
    }
}
