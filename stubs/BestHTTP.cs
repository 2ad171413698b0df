// Stand-in for the BestHTTP plug-in (not served by any registry): a request over System.Net.Http whose callback
// runs in the next engine frame with the response, or with none when the server can't be reached.
using System;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Post
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        public int StatusCode;
        public string DataAsText;
        public bool IsSuccess => StatusCode >= 200 && StatusCode < 300;
    }

    public class HTTPRequest
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly Uri uri;
        private readonly OnRequestFinishedDelegate callback;
        public byte[] RawData;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        public void Send()
        {
            HTTPResponse response = null;
            try
            {
                var message = new HttpRequestMessage(HttpMethod.Post, uri);
                if (RawData != null)
                    message.Content = new ByteArrayContent(RawData);
                var answer = client.Send(message);
                response = new HTTPResponse { StatusCode = (int)answer.StatusCode, DataAsText = answer.Content.ReadAsStringAsync().Result };
            }
            catch (Exception e)
            {
                Debug.Log("Request to " + uri + " failed: " + e.Message);
            }
            Engine.Post(() => callback(this, response));
        }
    }
}
