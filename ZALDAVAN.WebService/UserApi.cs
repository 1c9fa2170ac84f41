/*
 * Posts a user's name and email as JSON to a fixed mock authentication resource and returns the
 * reply parsed as string pairs. GetCall sets the resource, and Execute forces POST, builds the
 * body from the values given to the constructor, sends it through a fresh client and gives back
 * the parsed dictionary.
 */
using RestSharp;
using System;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ZALDAVAN.WebService
{
    public class UserApi
    {


        /// <summary>
        /// api resource
        /// </summary>

        const string _resource = "auth/api/v1/mock";
        /// <summary>
        /// web host url
        /// </summary>
        private string _baseUrl;


        private string _userName;

        private string _email;
        


        public UserApi(string baseUrl, string userName, string email)
        {
            this._baseUrl = baseUrl;
            this._userName = userName;
            this._email = email;
        }





        /// <summary>
        /// call action
        /// </summary>
        public Dictionary<string, string> Execute<T>(RestRequest request) where T : new()
        {
            request.Method = Method.POST;


            // Clearing runs before the body is added, so only the JSON body built below goes out.
            request.Parameters.Clear();

            JObject jUserParameters = new JObject();

            jUserParameters.Add("name", this._userName);
            jUserParameters.Add("email", this._email);   
            // A name of "u1" and email "e1" give the body {"name": "u1", "email": "e1"}.
            string requestBody =  jUserParameters.ToString();

            request.AddParameter("application/json; charset=utf-8", requestBody, ParameterType.RequestBody);
            request.RequestFormat = DataFormat.Json;

            var client = new RestClient();

            client.BaseUrl = new Uri(this._baseUrl);
            // A new cookie container is set on each call so cookies the server sets are collected
            // by the client; the method still returns only the parsed body.
            client.CookieContainer = new CookieContainer();

            var response = client.Execute<Dictionary<string, string>>(request);

            if (response.StatusCode != HttpStatusCode.OK) return null;
            return response.Data;
        }

        public Dictionary<string, string> GetCall()
        {
            var request = new RestRequest();
            request.Resource = _resource;
           
            return Execute<Dictionary<string, string>>(request);
        }

        private List<RestResponseCookie> _cookies;

        public List<RestResponseCookie> Cookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

    }
}
