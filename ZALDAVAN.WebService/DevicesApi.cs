/*
 * Fetches the device list from a REST endpoint with bearer-token authentication. GetCall builds a
 * request for the fixed devices resource and hands it to Execute, which makes a fresh client for
 * the stored base URL, attaches the token and deserializes the reply into the requested type.
 */
using RestSharp;
using System;
using ZALDAVAN.DTO.Device;

namespace ZALDAVAN.WebService
{
    public class DevicesApi
    {
        /// <summary>
        /// api resource
        /// </summary>
        const string _resource = "api/v1/devices";
        /// <summary>
        /// web host url
        /// </summary>
        private string _baseUrl;

        private string _token;


        public DevicesApi(string baseUrl, string token)
        {
            this._baseUrl = baseUrl;
            this._token = token;
        }

        /// <summary>
        /// call action
        /// </summary>
        public T Execute<T>(RestRequest request) where T : new()
        {

            var client = new RestClient();

            client.BaseUrl = new Uri(this._baseUrl);
            // Clearing drops any parameters or headers the caller set, so the Authorization header
            // added next is the only one sent.
            request.Parameters.Clear();
            request.AddHeader("Authorization", "Bearer " + this._token);


            var response = client.Execute<T>(request);


            if (response.ErrorException != null)
            {
                const string message = "Error retrieving response.  Check inner details for more info.";
                throw new ApplicationException(message, response.ErrorException);
            }
            return response.Data;
        }

        public Devices GetCall()
        {
            var request = new RestRequest();
            request.Resource = _resource;
            

            return Execute<Devices>(request);


        }
    }
}
