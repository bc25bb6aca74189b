/*
 * Calls the EMS REST server at a configured base URL through Flurl to check for licence updates,
 * download them and activate keys. The first two methods post the same C2V XML to
 * keys/fetchUpdates and differ only in what they return: whether an update exists, or the update
 * body itself. Activation makes two calls in order: it fetches the entitlement to learn its
 * product keys, then bulk-activates one unit of each against the C2V. Both calls use the
 * entitlement id as the basic-auth password. Errors are reported through BusinessResult messages.
 */
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using System;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Providers.Entities;
using Providers.Localization;

namespace Providers.HaspAPI
{
    public class EmsProvider : IEmsProvider
    {
        /// <summary>
        /// Base URL read once at type initialization; every request path is appended to it.
        /// </summary>
        private static readonly string serverUrl = ConfigurationManager.AppSettings["ApiUrl"];

        // EMS error code for an activation requested with more units than
        // the remaining seats.
        private const int EmsErrorQuantityNotSufficient = 831;

        public async Task<BusinessResult<bool>> CheckLicenceUpdateStatusAsync(string c2v)
        {
            BusinessResult<bool> res = new BusinessResult<bool>();
            try
            {
                Url url = new Url(serverUrl).AppendPathSegment("keys", false).AppendPathSegment("fetchUpdates", false);

                StringContent content = new StringContent(c2v, Encoding.UTF8, "application/xml");

                // By default Flurl throws FlurlHttpException for non-success statuses, so only 2xx
                // codes reach the checks below; other codes land in the catch blocks.
                IFlurlResponse response = await url.PostAsync(content, HttpCompletionOption.ResponseContentRead);

                // A 204 means no update is pending, and a 200 means one is available.
                if (response.StatusCode == 204)
                {
                    res.Result = false;
                    return res;
                }
                else if (response.StatusCode == 200)
                {
                    res.Result = true;
                    return res;
                }

                // Reached by other success codes such as 201 or 202.
                res.AddMessage($"Unexpected response from server: {response.StatusCode}", BusinessStatus.Error);
                res.Result = false;
            }
            // 404 is answered without an error message.
            catch (FlurlHttpException ex) when (ex.StatusCode == 404)
            {
                // A 404 is treated like 204, as no update, and IsNetworkFailure keeps its default.
                res.Result = false;
            }
            catch (FlurlHttpException ex)
            {
                // Lets callers tell a server that could not be reached apart from a server that
                // answered with an error.
                res.IsNetworkFailure = IsNetworkFailure(ex);
                res.AddMessage($"{ex.Message} : {ex.InnerException}", BusinessStatus.Error);
                res.Result = false;
            }
            catch (Exception e)
            {
                res.IsNetworkFailure = IsNetworkFailure(e);
                res.AddMessage($"{e.Message} : {e.InnerException}", BusinessStatus.Error);
                res.Result = false;
            }

            return res;
        }

        // True when the error is a transport failure,
        // i.e. the server could not be reached at all. Walks the whole exception
        // chain.
        private static bool IsNetworkFailure(Exception exception)
        {
            Exception current = exception;
            while (current != null)
            {
                // For example, a FlurlHttpException wrapping an HttpRequestException returns true
                // at the second level of the chain.
                if (current is System.Net.Http.HttpRequestException || current is System.Net.Sockets.SocketException)
                {
                    return true;
                }
                current = current.InnerException;
            }
            return false;
        }

        public async Task<BusinessResult<string>> FetchUpdatesAsync(string c2v)
        {
            BusinessResult<string> res = new BusinessResult<string>();
            try
            {
                Url url = new Url(serverUrl).AppendPathSegment("keys", false).AppendPathSegment("fetchUpdates", false);

                StringContent content = new StringContent(c2v, Encoding.UTF8, "application/xml");

                IFlurlResponse response = await url.PostAsync(content, HttpCompletionOption.ResponseContentRead);

                if (response.StatusCode == 200)
                {
                    // The response body is returned unchanged as the update data.
                    string respcontent = await response.ResponseMessage.Content.ReadAsStringAsync();
                    res.Result = respcontent;
                    return res;
                }
                else if (response.StatusCode == 204)
                {
                    // Result stays null with only an Info message, so a null Result without errors
                    // means there is nothing to apply.
                    res.AddMessage("No updates available", BusinessStatus.Info);
                    return res;
                }

                res.AddMessage($"Unexpected response from server: {response.StatusCode}", BusinessStatus.Error);
            }
            catch (Exception e)
            {
                res.AddMessage($"{e.Message} : {e.InnerException}", BusinessStatus.Error);
            }

            return res;
        }
        public async Task<BusinessResult<string>> ActivateKeyAsync(string entitlementId, string c2v)
        {
            BusinessResult<string> res = new BusinessResult<string>();
            try
            {
                // Throws when the entitlement has no product keys; the general catch below reports
                // that message.
                var entitlementResponse = await GetEntitlementDetailsAsync(entitlementId);
                // PropertyNamingPolicy is null, so these anonymous property names are serialized
                // with their casing unchanged and must match the server's field names. Every
                // product key is requested with Quantity 1.
                var activationRequest = new
                {
                    RaiData = new
                    {
                        Request = new
                        {
                            C2vdata = c2v,
                            Return_Xslt = false
                        },
                        Activations = new
                        {
                            Activation = entitlementResponse.ProductKeys.ProductKeyList.Select(pk => new
                            {
                                PkId = pk.PkId,
                                Quantity = 1
                            }).ToList()
                        }
                    }
                };
                Url url = new Url(serverUrl);
                JsonSerializerOptions options = new JsonSerializerOptions
                {
                    Encoder = JavaScriptEncoder.Default,
                    PropertyNamingPolicy = null,
                    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
                };

                url.AppendPathSegment("activations", false).AppendPathSegment("bulkActivate", false);

                // BASIC Auth via eId :
                IFlurlRequest urlEffective = url.WithBasicAuth("eId", entitlementId.Trim());
                // The serializer is set on this request's settings only; WhenWritingNull omits
                // null members from the body.
                urlEffective.Settings.JsonSerializer = new DefaultJsonSerializer(options);
                var response = await urlEffective.PostJsonAsync(activationRequest, HttpCompletionOption.ResponseContentRead).ReceiveJson<ActivationsRoot>();
                // Takes the first license key of the first activation returned. An empty array
                // throws and is reported by the general catch.
                res.Result = response.Activations.Activation[0].LicenseKeys.LicenseKey[0].Key;
            }
            catch (FlurlHttpException ex)
            {
                // The error body is read before the message is built, because the quantity error
                // code is recognized from that body.
                string errorContent = await ex.GetResponseStringAsync().ConfigureAwait(false);
                res.AddMessage(BuildActivationErrorMessage(errorContent, ex), BusinessStatus.Error);
            }
            catch (Exception e)
            {
                res.AddMessage(e.Message??"", BusinessStatus.Error);
            }

            return res;
        }

        // Builds the message shown to the user from an activation error body.
        // EMS_ERROR_QUANTITY_NOT_SUFFICIENT gets a dedicated sentence; any other
        // failure keeps the generic message.
        private static string BuildActivationErrorMessage(string body, FlurlHttpException ex)
        {
            try
            {
                // A null body becomes an empty string, which throws JsonException, so the generic
                // message is used.
                using (JsonDocument doc = JsonDocument.Parse(body ?? string.Empty))
                {
                    if (doc.RootElement.TryGetProperty("errorResponse", out JsonElement errorResponse)
                        && errorResponse.TryGetProperty("errorCode", out JsonElement errorCodeElement)
                        && errorCodeElement.TryGetInt32(out int errorCode)
                        && errorCode == EmsErrorQuantityNotSufficient)
                    {
                        return LocalizationProvider.Get("ActivationCodeAlreadyUsed");
                    }
                }
            }
            catch (JsonException)
            {
                // Body not proper JSON : fall through to the generic message.
            }

            // For example, a body carrying errorCode 500 produces this generic message, which
            // includes the raw body.
            return "La requête EMS a échoué: " + body + " " + ex.Message;
        }

        private async Task<Entitlement> GetEntitlementDetailsAsync(string entitlementId)
        {
            // An empty id is rejected before any request is sent.
            if(string.IsNullOrEmpty(entitlementId)) { throw new ArgumentNullException(nameof(entitlementId)); }
            Url url = new Url(serverUrl);
            IFlurlRequest urlEffective = url.WithBasicAuth("eId", entitlementId.Trim());
            // The trimmed id is embedded in the path as a literal segment that starts with "eId=".
            urlEffective.AppendPathSegment("entitlements", false).AppendPathSegment("eId=" + entitlementId.Trim(), false);
            var response = await urlEffective.GetAsync(HttpCompletionOption.ResponseContentRead);
            var responseString = await response.ResponseMessage.Content.ReadAsStringAsync();
            using (JsonDocument doc = JsonDocument.Parse(responseString))
            {
                // Only the root "entitlement" property is deserialized. If it is missing or has no
                // product keys, an exception is thrown and ActivateKeyAsync reports its message.
                if (doc.RootElement.TryGetProperty("entitlement", out JsonElement entitlementsElement))
                {
                    Entitlement entitlement = JsonSerializer.Deserialize<Entitlement>(entitlementsElement);
                    if (entitlement?.ProductKeys?.ProductKeyList == null || !entitlement.ProductKeys.ProductKeyList.Any())
                    {
                        throw new Exception("L'entitlement ne contient aucune clé produit à activer.");
                    }
                    return entitlement;


                }
            }

            throw new Exception("Entitlement introuvable ou mal formatté.");
        }
    }
}
