/*
 * Sends the text of the LogString label to a webhook as a JSON message. The body is {"body":"Debug
 * Log Trace","connectColor":"#FF9966","connectInfo":[{"title":"Log","description":<label text>}]}.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

using BestHTTP;

public class SRLogSendToJandi : MonoBehaviour {

	public Text LogString;

	private readonly string url = "https://wh.jandi.com/connect-api/webhook/YOUR_TEAM_ID/YOUR_WEBHOOK_TOKEN";

	public void OnPressSendToJandi()
    {
        if (!String.IsNullOrEmpty(url))
        {
            //Create the request with the HTTP Method
            HTTPRequest request = new HTTPRequest(new System.Uri(url), HTTPMethods.Post);

            // Declares the vendor-specific JSON media type that the webhook accepts as a response.
            request.AddHeader("Accept", "application/vnd.tosslab.jandi-v2+json");
            request.AddHeader("Content-Type", "application/json");

            #region JSON Template
            JSONObject template = new JSONObject();
            template.AddField("body", "Debug Log Trace");
            template.AddField("connectColor", "#FF9966");

            // Array 추가시 JSONObject.Type.ARRAY 를 Field 로 사용한다.
            JSONObject array = new JSONObject(JSONObject.Type.ARRAY);

            JSONObject title = new JSONObject();
            title.AddField("title", "Log");
            title.AddField("description", LogString.text);
            #endregion

            array.list.Add(title);
            template.AddField("connectInfo", array);

            // The JSON text is sent as the raw UTF-8 body. Send is called without a callback, so
            // the result of the request is never checked.
            byte[] bodyRaw = Encoding.UTF8.GetBytes(template.ToString().ToCharArray());
            request.RawData = bodyRaw;

            request.Send();        
        }
    }
}
