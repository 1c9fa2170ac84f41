/*
 * Fetches the web configuration with a GET, authenticated by cookies supplied at construction.
 * GetCall sets GET and the config resource, and Execute copies every cookie onto the request
 * before sending it through a fresh client.
 */
using RestSharp;
using System;
using System.Net;
using System.Collections.Generic;
using ZALDAVAN.DTO.Config;
using ZALDAVAN.DTO;

namespace ZALDAVAN.WebService
{
    public class WebConfigApi
    {


        /// <summary>
        /// api resource
        /// </summary>
       
        const string _resource = "app/api/v1/webconfig";
        /// <summary>
        /// web host url
        /// </summary>
        private string _baseUrl;

        private List<RestResponseCookie> _cookies;



        public WebConfigApi(string baseUrl,List<RestResponseCookie> cookies)
        {
            this._baseUrl = baseUrl;
            this._cookies = cookies;
        }





        /// <summary>
        /// call action
        /// </summary>
        public T Execute<T>(RestRequest request) where T : new()
        {

            var client = new RestClient();

            client.BaseUrl = new Uri(this._baseUrl);
            // Clearing parameters keeps Method and Resource, which are properties, so the GET set
            // in GetCall survives.
            request.Parameters.Clear();
            foreach (var ck in this._cookies)
            {
                request.AddCookie(ck.Name, ck.Value);
            }
            
            var response = client.Execute<T>(request);

            // Any status other than 200 returns default(T), which is null when T is a reference
            // type, so callers must check before use.
            if (response.StatusCode != HttpStatusCode.OK) return default(T);
            return response.Data;
        }

        public WebConfig GetCall()
        {
            var request = new RestRequest();
            request.Method = Method.GET;
            request.Resource = _resource;
            return Execute<WebConfig>(request);
        }
    }
}
