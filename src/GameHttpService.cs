/*
 * Sends one message per HTTP POST from a coroutine and dispatches the messages decoded from the
 * reply. A payload is wrapped in a MessageObj with the opcode CsMapping gives for its runtime
 * type. It is then posted as a one-element JSON array, with the shared access token and opcode in
 * the query string. The reply is parsed as a JSON array, each item's data is mapped to its class
 * through ScMapping, and each message is then dispatched by opcode on messageDispatcher.
 */
using System;
using System.Collections;
using LitJson;
using strange.extensions.context.api;
using strange.extensions.dispatcher.api;
using strange.extensions.injector.api;
using System.Text;
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Static holder read by both HTTP services at the moment each request is built, so a token set
/// later applies from the next send.
/// </summary>
public class AccessTokenHolder
{ 
    public static string accessToken { get; set; }
}

/// <summary>
/// 基于HTTP访问的实现，需要底层支持；这一个版本比较旧
/// </summary>
public class GameHttpService : IGameHttpService, IMessageChannel
{
    private string _serviceUrl;

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject contextView { get; set; }

    private MonoBehaviour _rootView;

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

        MessageObj msg = null;
        // A ready MessageObj is sent unchanged, so its type string is used as the opcode without
        // any mapping lookup.
        if (messageOrPayload is MessageObj)
        {
            msg =(MessageObj) messageOrPayload;
        }
        else
        {
            Type messageClass = messageOrPayload.GetType();
            string opCode = twoWayMessageMapping.CsMapping.GetMessageOpCode(messageClass);
            if (opCode == null)
            {
                Debug.LogErrorFormat("[HTTP] not found cs opCode messageClass = {0}", messageClass);
                return;
            }

            msg = new MessageObj
            {
                type = opCode,
                data = messageOrPayload
            };
        }


        // msg is typed MessageObj, so overload resolution picks the private
        // SendMessage(MessageObj) rather than re-entering this method.
        SendMessage(msg);
    }

    private void SendMessage(MessageObj message)
    {
        // Looked up on each send; the context view must carry a MonoBehaviour to host the
        // coroutine.
        _rootView = contextView.GetComponent<MonoBehaviour>();
        _rootView.StartCoroutine(DoSendRequest(message));
    }

    [Obsolete]
    IEnumerator DoSendRequest(MessageObj messageData)
    {
        var accessToken = AccessTokenHolder.accessToken;
        
        var url = string.Format("{0}?accessToken={1}&msgtype={2}", _serviceUrl, accessToken, messageData.type);
        var buffer = EncodeMessages(messageData);
        var body = buffer[0];
        var bytes = (byte[]) buffer[1];
        
        // The token is masked only in this logged copy; the request itself uses url.
        var logUrl = string.Format("{0}?accessToken=***&msgtype={1}", _serviceUrl, messageData.type);
        Debug.LogFormat("[HTTP] Request \nPOST {0} \nBody: {1}", logUrl, body);
        // UnityWebRequest.Put attaches the bytes as an upload body; switching the method to POST
        // keeps that body.
        UnityWebRequest httpRequest = UnityWebRequest.Put(url, bytes);
        httpRequest.method = "POST";

        yield return httpRequest.Send();
        if (httpRequest.isHttpError)
        {
            Debug.LogError(httpRequest.error);
        }

        long status = httpRequest.responseCode;
        string response = httpRequest.downloadHandler.text;
        httpRequest.Dispose();
        Debug.LogFormat("[HTTP] Response: {0} -- {1}", status, response);

        // A non-2xx status only logs a warning; the body is still decoded and any messages in it
        // dispatched.
        if (!(200 <= status && status < 300))
        {
            Debug.LogWarningFormat("[HTTP] Response Error.");
        }

        MessageObj[] messages = null;
        try
        {
            // A parse failure is logged and leaves messages null, so nothing is dispatched for
            // this reply.
            messages = DecodeMessages(response);
        }
        catch (Exception e)
        {
            Debug.LogError("[HTTP] DecodeMessages Error. " + e.Message);
        }

        if (messages != null)
        {
            foreach (var message in messages)
            {
                Debug.LogFormat("[Message] Received: {0} -- {1}", message.type, ObjectUtils.NullSafeToString(message.data, true));
            }

            foreach (var message in messages)
            {
                messageDispatcher.Dispatch(message.type, message.data);
            }
        }
    }

    private object[] EncodeMessages(MessageObj message)
    {
        // Even one message is wrapped in a list, so the body is a JSON array; index 0 returns the
        // string for logging, index 1 its UTF-8 bytes for sending.
        string json = JsonMapper.ToJson(new List<MessageObj> {message});
        byte[] bytes = Encoding.UTF8.GetBytes(json);
        return new object[] {json, bytes};
    }

    private MessageObj[] DecodeMessages(string text)
    {
        JsonData jsonData = JsonMapper.ToObject(text);
        List<MessageObj> messageDataItems = new List<MessageObj>();

        // The reply must be a JSON array; items are kept only when their serialized text contains
        // both "type" and "data".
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

                // An opcode with no ScMapping class keeps data as the raw JsonData; otherwise data
                // is re-serialized and mapped onto that class.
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
