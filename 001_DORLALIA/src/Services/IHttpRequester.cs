/*
 * Declares an HTTP wrapper with a settable access token and DELETE, GET, POST and PUT calls. Some
 * calls return raw responses, and others return typed results that may be null.
 */
namespace DORLALIA.Services;

public interface IHttpRequester
{
    void SetAccessToken(string accessToken);
    Task<HttpResponseMessage> DeleteAsync(string url, object? data = null);
    Task<T?> GetAsync<T>(string url);
    Task<HttpResponseMessage> PostAsync(string url, object? data = null);
    Task<T?> PostAsync<T>(string url, object? data = null);
    Task<HttpResponseMessage> PutAsync(string url, object data);
    Task<T?> DeserializeResponseAsync<T>(HttpResponseMessage response, string content);
}
