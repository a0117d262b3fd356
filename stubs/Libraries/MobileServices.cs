// Stand-in for the Azure Mobile Services client library (Microsoft.WindowsAzure.MobileServices),
// which NuGet does not serve here. It speaks the wire form of the cloud stand-in: GET and POST on
// <url>tables/<Table>, where <Table> is the row class's name, with rows serialized by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Microsoft.WindowsAzure.MobileServices
{
    public class MobileServiceClient
    {
        readonly HttpClient http = new HttpClient();

        public MobileServiceClient(string applicationUrl, string applicationKey)
        {
            http.BaseAddress = new Uri(applicationUrl.EndsWith("/") ? applicationUrl : applicationUrl + "/");
            http.DefaultRequestHeaders.Add("X-ZUMO-APPLICATION", applicationKey);
        }

        public IMobileServiceTable<T> GetTable<T>()
        {
            return new MobileServiceTable<T>(this);
        }

        internal async Task<string> SendAsync(HttpMethod method, string table, string body)
        {
            var request = new HttpRequestMessage(method, "tables/" + table);
            if (body != null)
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            using (var response = await http.SendAsync(request))
            {
                var text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    throw new MobileServiceInvalidOperationException(
                        "The request could not be completed. (" + response.ReasonPhrase + ")");
                return text;
            }
        }
    }

    public interface IMobileServiceTable<T>
    {
        Task InsertAsync(T instance);

        Task<List<T>> ToListAsync();
    }

    class MobileServiceTable<T> : IMobileServiceTable<T>
    {
        readonly MobileServiceClient client;

        public MobileServiceTable(MobileServiceClient client)
        {
            this.client = client;
        }

        /// <summary>Stores the row and copies back what the service answers, such as its new id.</summary>
        public async Task InsertAsync(T instance)
        {
            var answer = await client.SendAsync(HttpMethod.Post, typeof(T).Name, JsonConvert.SerializeObject(instance));
            JsonConvert.PopulateObject(answer, instance);
        }

        public async Task<List<T>> ToListAsync()
        {
            var answer = await client.SendAsync(HttpMethod.Get, typeof(T).Name, null);
            return JsonConvert.DeserializeObject<List<T>>(answer);
        }
    }

    public class MobileServiceInvalidOperationException : InvalidOperationException
    {
        public MobileServiceInvalidOperationException(string message) : base(message)
        {
        }
    }
}
