/*
 * Posts an object as JSON through HttpWebRequest and turns every outcome of the send into an
 * HttpResponseResult instead of throwing. The caller's header dictionary is applied before the
 * body is written. Server error replies and transport failures are told apart by StatusCode and
 * ResponseBody.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// IsSuccess is true only when GetResponse returned normally; on a transport failure ResponseBody
/// holds the exception message instead of a server body.
/// </summary>
public class HttpResponseResult
{
    public bool IsSuccess { get; set; }
    public HttpStatusCode StatusCode { get; set; }
    public string ResponseBody { get; set; }
}

public class HttpHelper
{
    /// <summary>
    /// 发送POST请求（支持自定义请求头）
    /// </summary>
    /// <param name="url">请求URL</param>
    /// <param name="postData">POST数据对象</param>
    /// <param name="headers">请求头字典，如：{"X-Custom-Header", "value"}</param>
    /// <returns>响应结果</returns>
    public static HttpResponseResult PostRequest(string url, object postData, Dictionary<string, string> headers = null)
    {
        var jsonData = JsonConvert.SerializeObject(postData);
        var requestData = Encoding.UTF8.GetBytes(jsonData);

        var request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = "POST";
        request.ContentType = "application/json";
        // ContentLength is the UTF-8 byte count rather than the character count, so a non-ASCII
        // payload is still declared at its full length.
        request.ContentLength = requestData.Length;

        // 添加自定义请求头
        if (headers != null)
        {
            foreach (var header in headers)
            {
                // Content-Type必须使用request.ContentType属性，其他头使用Headers集合
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    request.ContentType = header.Value;
                }
                else
                {
                    // This runs before the try, so an exception from Headers.Add reaches the
                    // caller; one example is the ArgumentException raised for a restricted header
                    // such as User-Agent.
                    request.Headers.Add(header.Key, header.Value);
                }
            }
        }

        try
        {
            using (var stream = request.GetRequestStream())
            {
                stream.Write(requestData, 0, requestData.Length);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var reader = new StreamReader(responseStream, Encoding.UTF8))
            {
                string responseBody = reader.ReadToEnd();
                return new HttpResponseResult
                {
                    IsSuccess = true,
                    StatusCode = response.StatusCode,
                    ResponseBody = responseBody
                };
            }
        }
        catch (WebException ex) when (ex.Response != null)
        {
            // HttpWebRequest throws WebException for 4xx and 5xx replies, so the server's error
            // body is read here and the caller still sees it.
            using (var errorResponse = (HttpWebResponse)ex.Response)
            using (var stream = errorResponse.GetResponseStream())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string errorContent = reader.ReadToEnd();
                return new HttpResponseResult
                {
                    IsSuccess = false,
                    StatusCode = errorResponse.StatusCode,
                    ResponseBody = errorContent
                };
            }
        }
        catch (Exception ex)
        {
            // Failures with no response, such as a DNS error or a timeout, give StatusCode 0,
            // which matches no HttpStatusCode member.
            return new HttpResponseResult
            {
                IsSuccess = false,
                StatusCode = 0,
                ResponseBody = ex.Message
            };
        }
    }
}
