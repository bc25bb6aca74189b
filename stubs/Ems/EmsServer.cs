// Stand-in, not the vendor's service: a small HTTP server in place of the vendor's entitlement
// server (EMS), a licence server that can't be had here. It answers, under any base path, the
// three requests EmsProvider makes, from a JSON file of entitlements (eId and the pkIds of their
// product keys) and of the key ids it has issued. As a licence server stand-in it refuses every
// activation and issues no V2C.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Ems
{
    public sealed class EmsServer : IDisposable
    {
        // Error code of an activation asking for more units than remain.
        private const int QuantityNotSufficient = 831;
        private const int InvalidRequest = 400;
        private const int UnknownEntitlement = 404;

        private readonly HttpListener _listener = new HttpListener();
        private readonly Data _data;

        public EmsServer(string address, int port, string dataFile)
        {
            _data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile), new JsonSerializerOptions(JsonSerializerDefaults.Web));
            _listener.Prefixes.Add($"http://{address}:{port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                (int status, string answer) = Answer(context.Request, body);
                context.Response.StatusCode = status;
                if (answer != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }

        private (int, string) Answer(HttpListenerRequest request, string body)
        {
            string path = request.Url.AbsolutePath;
            int at = path.IndexOf("/entitlements/eId=", StringComparison.Ordinal);
            if (request.HttpMethod == "GET" && at >= 0)
            {
                return GetEntitlement(Uri.UnescapeDataString(path.Substring(at + "/entitlements/eId=".Length)), EId(request));
            }
            if (request.HttpMethod == "POST" && path.EndsWith("/activations/bulkActivate", StringComparison.Ordinal))
            {
                return BulkActivate(body, EId(request));
            }
            if (request.HttpMethod == "POST" && path.EndsWith("/keys/fetchUpdates", StringComparison.Ordinal))
            {
                return FetchUpdates(body);
            }
            return (404, Error(InvalidRequest, "No such request"));
        }

        private (int, string) GetEntitlement(string eId, string authenticatedEId)
        {
            Entitlement entitlement = _data.Entitlements.FirstOrDefault(e => e.EId == eId);
            if (entitlement == null || eId != authenticatedEId)
            {
                return (404, Error(UnknownEntitlement, "Entitlement not found"));
            }
            var productKeys = new JsonArray(entitlement.PkIds.Select(pkId => (JsonNode)new JsonObject { ["pkId"] = pkId }).ToArray());
            var answer = new JsonObject { ["entitlement"] = new JsonObject { ["eId"] = eId, ["productKeys"] = new JsonObject { ["productKey"] = productKeys } } };
            return (200, answer.ToJsonString());
        }

        private (int, string) BulkActivate(string body, string authenticatedEId)
        {
            Entitlement entitlement = _data.Entitlements.FirstOrDefault(e => e.EId == authenticatedEId);
            try
            {
                JsonNode activations = JsonNode.Parse(body)?["RaiData"]?["Activations"]?["Activation"];
                List<string> pkIds = activations?.AsArray().Select(a => (string)a["PkId"]).ToList();
                // Even a valid request for this entitlement's own product keys is refused. The
                // real EMS would answer a valid activation with a V2C.
                if (entitlement != null && pkIds != null && pkIds.Count > 0 && pkIds.All(entitlement.PkIds.Contains))
                {
                    return (400, Error(QuantityNotSufficient, "Quantity not sufficient"));
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException)
            {
            }
            return (400, Error(InvalidRequest, "Invalid activation request"));
        }

        private (int, string) FetchUpdates(string body)
        {
            XElement c2v = null;
            try
            {
                c2v = XElement.Parse(body);
            }
            catch (XmlException)
            {
            }
            if (c2v?.Name != "c2v")
            {
                return (400, Error(InvalidRequest, "The body is no C2V"));
            }
            string keyId = (string)c2v.Element("key")?.Attribute("id");
            // A known key always gets 204 with no body, so no update is ever waiting here.
            return _data.IssuedKeys.Contains(keyId) ? (204, null) : (404, Error(InvalidRequest, "Unknown key"));
        }

        /// <summary>
        /// The password of basic authentication as user eId.
        /// </summary>
        private static string EId(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"];
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.Ordinal))
            {
                return null;
            }
            string credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring("Basic ".Length)));
            return credentials.StartsWith("eId:", StringComparison.Ordinal) ? credentials.Substring("eId:".Length) : null;
        }

        private static string Error(int code, string message)
        {
            return new JsonObject { ["errorResponse"] = new JsonObject { ["errorCode"] = code, ["errorMessage"] = message } }.ToJsonString();
        }

        private sealed class Data
        {
            public List<Entitlement> Entitlements { get; set; } = new List<Entitlement>();

            public List<string> IssuedKeys { get; set; } = new List<string>();
        }

        private sealed class Entitlement
        {
            public string EId { get; set; }

            public List<string> PkIds { get; set; } = new List<string>();
        }
    }
}
