/*
 * Declares an HTTP client contract that holds an access token set through SetToken and raises
 * OnTokenExpired. Its delete, get, post and put methods return raw responses, typed results or a
 * ResultObject. Some post variants also take a custom header.
 */
using System.Net.Http;

namespace DORLALIA.Services.HttpRequestor
{
    public interface IHttpRequester
    {
        public event EventHandler OnTokenExpired;


        public void SetToken(string accessToken);

        public Task<HttpResponseMessage> DeleteAsync(string url, object data = null);

        public Task<T> GetAsync<T>(string url);

        public Task<HttpResponseMessage> PostAsync(string url, object data = null);

        public Task<T> PostAsyncWithCustomResult<T>(string url, object data = null);

        public Task<T> PostAsyncWithCustomContentResult<T>(string url, object data = null, HttpPostHeader customHeader = null);

        public Task<ResultObject> PostAsyncWithResultObject(string url, object data);

        public Task<HttpResponseMessage> PutAsync(string url, object data = null);

        /// <summary>
        /// Takes the response and its body text separately, so a caller that has already read the
        /// content can deserialize it without reading it again.
        /// </summary>
        public Task<T> DeserializeResponseAsync<T>(HttpResponseMessage response, string content);

        public Task<T> PostAsyncWithCustomResultAndCustomHeader<T>(string url, object data, HttpPostHeader customHeader);
    }

}
