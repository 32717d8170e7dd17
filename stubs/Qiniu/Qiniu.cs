// Stand-in for the Qiniu cloud storage SDK (not served by any registry here). It holds only the
// members that Tools.UploadToQiniuCloud calls. FormUploader does a real multipart form upload of
// the token, key and bytes to the address in the appSettings key "QiniuUploadUrl" of the running
// program's .config (the stand-in web server, stubs/ApiServer, receives it) and returns its answer.
using System;
using System.Configuration;
using System.Net.Http;

namespace Qiniu.Storage
{
    /// <summary>The upload policy; the caller builds it but sends only the token it was given.</summary>
    public class PutPolicy
    {
        public string Scope { get; set; }
        public int Deadline { get; private set; }

        public void SetExpires(int seconds)
        {
            Deadline = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds);
        }

        public string ToJsonString()
        {
            return "{\"scope\":\"" + Scope + "\",\"deadline\":" + Deadline + "}";
        }
    }

    public class Config
    {
        public string UploadUrl = ConfigurationManager.AppSettings["QiniuUploadUrl"];
    }

    public class FormUploader
    {
        private readonly Config config;

        public FormUploader(Config config)
        {
            this.config = config;
        }

        /// <summary>Posts token, key and file as multipart/form-data; a failed request gives code -1 and the error text.</summary>
        public Qiniu.Http.HttpResult UploadData(byte[] data, string key, string token, object putExtra)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (MultipartFormDataContent form = new MultipartFormDataContent())
                {
                    form.Add(new StringContent(token ?? ""), "token");
                    form.Add(new StringContent(key ?? ""), "key");
                    form.Add(new ByteArrayContent(data), "file", key ?? "file");
                    HttpResponseMessage response = client.PostAsync(config.UploadUrl, form).Result;
                    return new Qiniu.Http.HttpResult { Code = (int)response.StatusCode, Text = response.Content.ReadAsStringAsync().Result };
                }
            }
            catch (Exception ex)
            {
                return new Qiniu.Http.HttpResult { Code = -1, Text = ex.Message };
            }
        }
    }
}

namespace Qiniu.Http
{
    public class HttpResult
    {
        public int Code { get; set; }
        public string Text { get; set; }
    }
}
