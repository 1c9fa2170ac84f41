/*
 * Uploads a single file as a multipart POST, authenticated by cookies passed in at construction.
 * GetCall sets the upload resource and POST, then Execute copies every cookie onto the request,
 * repeats the first cookie's value as an XSRF-TOKEN header, attaches the file and deserializes the
 * reply into an ImageUpload.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using ZALDAVAN.DTO.FIle;
using ZALDAVAN.DTO.Device;

namespace ZALDAVAN.WebService
{
    public class FileApi
    {


        /// <summary>
        /// api resource
        /// </summary>
        const string _resource = "uploadImg";
        /// <summary>
        /// web host url
        /// </summary>
        private string _baseUrl;

        private string _filePath;

        private List<RestResponseCookie> _cookies;



        public FileApi(string baseUrl, string filePath, List<RestResponseCookie> cookies)
        {
            this._baseUrl = baseUrl;
            this._filePath = filePath;
            this._cookies = cookies;
        }





        /// <summary>
        /// call action
        /// </summary>
        public T Execute<T>(RestRequest request) where T : new()
        {

            var client = new RestClient();

            client.BaseUrl = new Uri(this._baseUrl);
            request.Parameters.Clear();
            foreach (var ck in this._cookies)
            {
                request.AddCookie(ck.Name, ck.Value);
            }


            // Reads index 0, so the cookie list must hold at least one cookie; an empty list makes
            // this throw before any request is sent.
            request.AddHeader("XSRF-TOKEN", this._cookies[0].Value);

            // The same constant serves as both the request path and the form field name of the
            // file.
            request.AddFile(_resource, _filePath);
            request.AddHeader("Content-Type", "multipart/form-data");
            request.RequestFormat = DataFormat.Json;

            var response = client.Execute<T>(request);


            if (response.ErrorException != null)
            {
                const string message = "Error retrieving response.  Check inner details for more info.";
                throw new ApplicationException(message, response.ErrorException);
            }
            return response.Data;
        }

    
        public ImageUpload GetCall()
        {
            var request = new RestRequest();
            request.Resource = _resource;
            request.Method = Method.POST;


            return Execute<ImageUpload>(request);


        }
    }
}
