/*
 * Issues a GET to a caller-chosen path and returns the cookies the server set, in the
 * List<RestResponseCookie> form that FileApi and WebConfigApi take.
 */
using RestSharp;
using System;
using System.Net;
using System.Collections.Generic;

namespace ZALDAVAN.WebService
{
    public class HttpApi
    {
        



        /// <summary>
        /// web host url
        /// </summary>
        private string _baseUrl;


        

        public HttpApi( string baseUrl)
        {
            this._baseUrl = baseUrl;
        }





        /// <summary>
        /// call action
        /// </summary>
        public List<RestResponseCookie >  Execute<T>(RestRequest request) where T : new()
        {
            // Method is forced to GET here, so whatever the caller set on the request is
            // overwritten.
            request.Method = Method.GET;


            request.Parameters.Clear();
            var client = new RestClient();
            client.BaseUrl = new Uri(this._baseUrl);
            var response = client.Execute<T>(request);

            // Any status other than 200, including a failed connection, yields null rather than an
            // exception.
            if (response.StatusCode != HttpStatusCode.OK) return null;
            return (List<RestResponseCookie>) response.Cookies;
        }

        public List<RestResponseCookie> GetCall(string para)
        {
            var request = new RestRequest();
            request.Resource = para;
            return Execute<List<RestResponseCookie>>(request);
        }



        
    }
}
