/*
 * Posts one message per HTTP request using HttpWebRequest's asynchronous Begin/End calls and
 * dispatches the messages decoded from the reply. Control runs SendMessage, then SendRequestAsync,
 * then GetRequestStreamCallback, which writes the JSON body, then GetResponseCallback, which reads
 * and decodes the reply. Only the access token goes in the query string; the opcode travels inside
 * the body. The callbacks run off the main thread, so the final dispatch is handed to
 * Loom.RunOnMainThread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;
using Zalrevik;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

/// <summary>
/// 基于HTTP访问的实现，需要底层支持
/// </summary>
public class GameHttpService2 : IGameHttpService, IMessageChannel
{
    private string _serviceUrl;
    
    /// <summary>
    /// Holds only the latest message; each request takes its own when it starts, so a second send
    /// before the stream callback fires does not overwrite the first.
    /// </summary>
    private MessageObj _sendBuff;

    [Inject]
    public TwoWayMessageMapping twoWayMessageMapping { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public string serviceUrl
    {
        get { return _serviceUrl; }
        set
        {
            _serviceUrl = value;
            Debug.LogFormat("[HTTP] _serviceUrl = {0}", _serviceUrl);
        }
    }

    [PostConstruct]
    public void Initialize()
    {
        
    }

    public void SendMessage(object messageOrPayload)
    {
        if (messageOrPayload == null)
        {
            return;
        }

        // Unlike GameHttpService, every argument, a MessageObj included, needs a CsMapping opcode
        // for its runtime type, and one without is dropped after a warning.
        Type messageClass = messageOrPayload.GetType();
        string opCode = twoWayMessageMapping.CsMapping.GetMessageOpCode(messageClass);
        if (opCode == null)
        {
            Debug.LogWarningFormat("[HTTP] not found cs opCode messageClass = {0}", messageClass);
            return;
        }

        MessageObj msg = new MessageObj();
        msg.type = opCode;
        msg.data = messageOrPayload;

        // msg is statically MessageObj, so this calls the private overload.
        SendMessage(msg);
    }

    private void SendMessage(MessageObj message)
    {
        _sendBuff = message;
        SendRequestAsync();
    }

    void SendRequestAsync()
    {
        var accessToken = AccessTokenHolder.accessToken;
        var message = _sendBuff;

        HttpWebRequest request = (HttpWebRequest) WebRequest.Create(string.Format("{0}?accessToken={1}", _serviceUrl, accessToken));
        request.Method = "POST";
        // The request rides along as the async state so each callback can recover it from
        // AsyncState, while the message goes in through the lambda.
        request.BeginGetRequestStream(asyncResult => GetRequestStreamCallback(asyncResult, message), request);
    }

    void GetRequestStreamCallback(IAsyncResult asyncResult, MessageObj message)
    {
        HttpWebRequest request = (HttpWebRequest) asyncResult.AsyncState;

        object[] buffer = EncodeMessages(message);
        object body = buffer[0];
        byte[] bytes = (byte[]) buffer[1];
        // Only the path part of the URI is logged, leaving out the query string and its access
        // token.
        Debug.LogFormat("[HTTP] Request: {0} -- {1}", request.RequestUri.GetLeftPart(UriPartial.Path), body);

        // The body stream is written and closed before BeginGetResponse asks for the reply.
        Stream requestBodyStream = request.EndGetRequestStream(asyncResult);
        requestBodyStream.Write(bytes, 0, bytes.Length);
        requestBodyStream.Close();

        request.BeginGetResponse(GetResponseCallback, request);
    }

    void GetResponseCallback(IAsyncResult asynchronousResult)
    {
        HttpWebRequest request = (HttpWebRequest) asynchronousResult.AsyncState;
        // Runs on a thread-pool thread; EndGetResponse throws on error status codes, whose response
        // is then read as any other, and on network failures, which have none.
        HttpWebResponse response;
        try
        {
            response = (HttpWebResponse) request.EndGetResponse(asynchronousResult);
        }
        catch (WebException e)
        {
            response = (HttpWebResponse) e.Response;
            if (response == null)
            {
                Debug.LogWarningFormat("[HTTP] Response Error. {0}", e.Message);
                return;
            }
        }

        Stream responseBodyStream = response.GetResponseStream();
        StreamReader streamReader = new StreamReader(responseBodyStream);

        string text = streamReader.ReadToEnd();
        int status = (int) response.StatusCode;
        responseBodyStream.Close();
        streamReader.Close();
        response.Close();

        Debug.LogFormat("[HTTP] Response: {0} -- {1}", status, text);
        // Non-2xx replies are logged and dropped here without being decoded, unlike in
        // GameHttpService.
        if (!(200 <= status && status < 300))
        {
            Debug.LogWarningFormat("[HTTP] Response Error.");
            return;
        }

        // Decoding runs on this callback thread; only the dispatch loop is passed to
        // Loom.RunOnMainThread.
        MessageObj[] messages = DecodeMessages(text);
        Loom.RunOnMainThread(() =>
        {
            foreach (var message in messages)
            {
                messageDispatcher.Dispatch(message.type, message.data);
            }
        });
    }

    private object[] EncodeMessages(MessageObj message)
    {
        // The body is a one-element JSON array; index 0 holds the string for logging, index 1 its
        // UTF-8 bytes for the request stream.
        string json = JsonMapper.ToJson(new List<MessageObj> {message});
        byte[] bytes = Encoding.UTF8.GetBytes(json);
        return new object[] {json, bytes};
    }

    private MessageObj[] DecodeMessages(string text)
    {
        JsonData jsonData = JsonMapper.ToObject(text);
        List<MessageObj> messageDataItems = new List<MessageObj>();

        // Expects a top-level JSON array; each kept item needs "type" and "data" somewhere in its
        // serialized text.
        foreach (JsonData item in (IEnumerable) jsonData)
        {
            string itemJson = item.ToJson();
            if (itemJson.Contains("type") && itemJson.Contains("data"))
            {
                MessageObj messageData = new MessageObj();
                string opCode = (string) item["type"];
                JsonData data = item["data"];
                Type messageClass = twoWayMessageMapping.ScMapping.GetMessageClass(opCode);

                messageData.type = opCode;
                messageData.data = data;

                // Without an ScMapping class for the opcode, data stays as raw JsonData.
                if (messageClass != null)
                {
                    var messageObject = JsonMapper.ToObject(data.ToJson(), messageClass);
                    messageData.data = messageObject;
                }
                else
                {
                    Debug.LogWarningFormat("[HTTP] Not found sc messageClass opCode = {0}", opCode);
                }

                messageDataItems.Add(messageData);
            }
        }

        return messageDataItems.ToArray();
    }
}
