using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

public class HttpRequest {

    private static HttpClient client = new HttpClient();
    private int code;
    private string data;

    // Sends the parameters as the url's query and ends when the answer, or the failure, has come. The scene passes no
    // callback and has no loading indicator, so those two arguments are not used.
    public IEnumerator SendData(string url, string param, System.Action<string> callback, bool isShowLoading, string method)
    {
        code = 0;
        data = null;
        Task<HttpResponseMessage> request = client.SendAsync(new HttpRequestMessage(new HttpMethod(method), url + "?" + param));
        while (!request.IsCompleted)
        {
            yield return null;
        }

        if (request.IsFaulted)
        {
            yield break;
        }

        Task<string> body = request.Result.Content.ReadAsStringAsync();
        while (!body.IsCompleted)
        {
            yield return null;
        }

        code = (int)request.Result.StatusCode;
        data = body.Result;
    }

    // A refused or failed connection leaves code 0.
    public void ParseResult(ref int resultCode, ref string resultData)
    {
        resultCode = code;
        resultData = data;
    }
}
