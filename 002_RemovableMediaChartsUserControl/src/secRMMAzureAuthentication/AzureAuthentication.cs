/*
 * Obtains Azure AD access tokens for Microsoft Graph, Log Analytics or a Verifiable Credentials
 * resource and caches them by resource id. Each RequestAccessUsing* method writes tenant,
 * application and credential values plus a method flag into static fields, clears the error text
 * and calls GetAccess, which picks a resource from the function name. GetAccessTokenForResource
 * then creates an ADAL context for the tenant and branches on the flag. The ADAL helpers block on
 * an async acquisition with limited retries and move the token into the dictionary, where
 * GetAccessToken reads it later. Failure text collects in m_stringErrorMessage.
 */
using System;
using System.Text;
using System.Threading;
using System.Web;
using System.Net;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using System.Globalization;
using System.Windows;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization.Json;
using System.DirectoryServices.AccountManagement;
using Microsoft.IdentityModel.Clients.ActiveDirectory;

namespace secRMMAzureAuthentication
{
    #region AzureAuthentication static class
    /* ######################################################################################## */
    /* ##### static class AzureAuthentication - Single - StaticClass -- BEGIN                ##### */
    /* ####################################################################################### */
    internal static class AzureAuthentication
    {
        #region Constants
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication - Constants                                   ##### */
        /* ######################################################################################## */
        enum _enumAuthenticationMethod { UserIdPassword, ApplicationSecret, Certificate };

        public static string m_stringIntuneTenantURIService = "https://api.manage.microsoft.com/";
        public static string m_stringOAuth2TokenSuffix = "/oauth2/v2.0/token";
        /// <summary>
        /// Reset to null by each RequestAccessUsing* call and filled by whichever step fails. The
        /// entry methods only log it, so it stays readable by the caller after a false return. Most
        /// steps assign it, but the password acquisition appends, so the text can combine two
        /// messages.
        /// </summary>
        public static string m_stringErrorMessage = null;

        /// <summary>
        /// Each RequestAccessUsing* method sets this before calling GetAccess, so the branch taken
        /// in GetAccessTokenForResource follows the latest entry call rather than this initial
        /// value.
        /// </summary>
        static _enumAuthenticationMethod m_enumAuthenticationMethod = _enumAuthenticationMethod.Certificate;

        /// <summary>
        /// Composite format whose {0} GetAzureAuthority fills with the tenant id.
        /// </summary>
        static string m_stringUrlOAuth1 = "https://login.microsoftonline.com/{0}";


        /// <summary>
        /// Names for the three credential kinds, matching the three RequestAccessUsing* entry
        /// methods.
        /// </summary>
        public const string m_stringAuthorizationUserIdPassword = "UserIdPassword";
        public const string m_stringAuthorizationApplicationSecret = "AppSecret";
        public const string m_stringAuthorizationCertificate = "Certificate";

        /// <summary>
        /// These resource ids are passed to the token requests and also serve as dictionary keys.
        /// The trailing slash is part of the key, so a lookup must use the identical string, most
        /// easily taken from the Get* accessors.
        /// </summary>
        public const string m_stringResourceGraphApiURI = "https://graph.microsoft.com/";
        /// <summary>
        /// An identifier rather than an address. GetAccessVerifiableCredentials requests a token
        /// for it and stores the token under this same string.
        /// </summary>
        public const string m_stringResourceVerifiableCredentialsURI = "3db474b9-6a0c-4840-96ac-1fceb342124f";
        public const string m_stringResourceLogAnalyticsURI = "https://api.loganalytics.io/";
        public const string m_stringResourceLogAnalyticsURIV2 = "https://api.loganalytics.azure.com";
        public const string m_stringResourceGraphApiInternalId = "00000002-0000-0000-c000-000000000000";

        /// <summary>
        /// Built by GetAzureAuthority from the tenant id of the latest RequestAccessUsing* call.
        /// </summary>
        static string m_stringAzureAuthority = null;
        /// <summary>
        /// OAuth client assertion type for a JWT. GetAccessTokenForResourceUsingCertificateV2_1
        /// URL-encodes it into the form body.
        /// </summary>
        static string m_stringClient_Assertion_TypeCertificate = "urn:ietf:params:oauth:client-assertion-type:jwt-bearer";

        /// <summary>
        /// Recreated for the current authority by every GetAccessTokenForResource call. The ADAL
        /// acquisition helpers read this field, so they only work after that assignment.
        /// </summary>
        public static AuthenticationContext m_AuthenticationContext = null;
        public static ClientAssertionCertificate m_ClientAssertionCertificate = null;
        /// <summary>
        /// Set by GetCertificateFromLocalStore to the chosen matching certificate and wrapped into
        /// the client assertion by GetAADTokenUsingCertificate.
        /// </summary>
        public static X509Certificate2 m_X509Certificate2 = null;
        /// <summary>
        /// Filled by the ADAL acquisitions, and cleared once the token has been copied into the
        /// dictionary. Callers test it for null right after acquiring to decide success.
        /// </summary>
        public static AuthenticationResult m_AuthenticationResultForAcquireToken = null;
        /// <summary>
        /// Holds the parsed JSON reply of the direct HTTP methods.
        /// SetAccessTokenFromAccessTokenForWebApp copies its access_token into the dictionary and
        /// leaves the object in place.
        /// </summary>
        public static AccessTokenForWebApp m_AccessTokenForWebApp = null;
        /// <summary>
        /// Built from the application id and secret at the start of each GetAADTokenUsingSecretKey
        /// call.
        /// </summary>
        public static ClientCredential m_ClientCredential = null;
        /// <summary>
        /// Keyed by resource id. SetAccessToken replaces an entry, so GetAccessToken returns the
        /// token stored last for a resource.
        /// </summary>
        public static Dictionary<string, string> m_DictionaryAccessTokens = new Dictionary<string, string>();

        /// <summary>
        /// Tenant, application and credential values are shared by all methods. Each entry call
        /// overwrites only the fields its own method needs, so values from an earlier call with
        /// another method remain set.
        /// </summary>
        public static string m_stringAzureTenantId = null;
        public static string m_stringAzureApplicationId = null;

        public static string m_stringRedirectURI = null;

        public static string m_stringUserId = null;
        public static string m_stringPassword = null;

        // Certificate authentication
        public static string m_stringCertificateNameInLocalStore = null;

        // Application Secret
        public static string m_AzureApplicationSecret = null;
        #endregion

        #region Main public functions
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication - Main public functions                       ##### */
        /* ######################################################################################## */

        #region Request Access
        /*
         * RequestAccessUsingUserIdPassword
         * RequestAccessUsingApplicationSecret
         * RequestAccessUsingCertificate
         */

        /*
         * RequestAccessUsingUserIdPassword:
         * The function to request access using pair User ID / Password 
         * RETURNS if successful or not.
         */
        public static bool RequestAccessUsingUserIdPassword(string stringFunctionName_in,
                                                            string stringTenantId_in, 
                                                            string stringApplicationId_in, 
                                                            string stringUserId_in,
                                                            string stringPassword_in,
                                                            string stringRedirectURI_in)
        {
            AzureAuthentication.Log("RequestAccessUsingUserIdPassword enter.");
            bool l_boolResult = false;

            // The whole token chain reads these static fields instead of parameters, so they must
            // be written before GetAccess runs.
            AzureAuthentication.m_stringAzureTenantId = stringTenantId_in;
            AzureAuthentication.m_stringAzureApplicationId = stringApplicationId_in;
            AzureAuthentication.m_stringUserId = stringUserId_in;
            AzureAuthentication.m_stringPassword = stringPassword_in;
            AzureAuthentication.m_stringRedirectURI = stringRedirectURI_in;
            // The method flag and the cleared error text must both be in place before GetAccess,
            // which dispatches on the flag and may fill the text.
            AzureAuthentication.m_enumAuthenticationMethod = _enumAuthenticationMethod.UserIdPassword;
            AzureAuthentication.m_stringErrorMessage = null;

            // Success is decided by the returned flag alone. The error text is only logged here
            // and left in place for the caller.
            l_boolResult = AzureAuthentication.GetAccess(stringFunctionName_in);
            if (AzureAuthentication.m_stringErrorMessage != null)
            {
                AzureAuthentication.Log("RequestAccessUsingUserIdPassword ERROR: " + m_stringErrorMessage);
            }
            return l_boolResult;
        }


        /*
         * RequestAccessUsingApplicationSecret:
         * The function to request access using Application and Secret Key
         * RETURNS if successful or not.
         */
        public static bool RequestAccessUsingApplicationSecret(string stringFunctionName_in,
                                                               string stringTenantId_in, 
                                                               string stringApplicationId_in, 
                                                               string stringUserId_in,
                                                               string stringApplicationSecret_in,
                                                               string stringRedirectURI_in)
        {
            AzureAuthentication.m_stringAzureTenantId = stringTenantId_in;
            AzureAuthentication.m_stringAzureApplicationId = stringApplicationId_in;
            AzureAuthentication.m_AzureApplicationSecret = stringApplicationSecret_in;
            // The secret is read later through this field by GetAADTokenUsingSecretKey and
            // GetAccessTokenForResourceUsingSecretKeyV2.
            AzureAuthentication.m_enumAuthenticationMethod = _enumAuthenticationMethod.ApplicationSecret;
            AzureAuthentication.m_stringErrorMessage = null;

            Log("RequestAccessUsingApplicationSecret enter.");

            // On false, the cause may come from the acquisition loop or from the
            // AggregateException handler in GetAccessTokenForResourceUsingSecretKeyV1.
            bool l_boolResult = AzureAuthentication.GetAccess(stringFunctionName_in);
            if (AzureAuthentication.m_stringErrorMessage != null)
            {
                AzureAuthentication.Log("RequestAccessUsingApplicationSecret ERROR: " + m_stringErrorMessage);
            }
            return l_boolResult;
        }

        /*
         * RequestAccessUsingCertificate:
         * The function to request access using Azure App ID and a certificate which needs to be uploaded to the App in Azure
         * The certificate needs tp be in the local store.
         * RETURNS if successful or not.
         */
        public static bool RequestAccessUsingCertificate(string stringFunctionName_in,
                                                         string stringTenantId_in, 
                                                         string stringApplicationId_in, 
                                                         string stringUserId_in,
                                                         string stringCertificateNameInLocalStore_in,
                                                         string stringRedirectURI_in)
        {
            bool l_boolResult = false;

            AzureAuthentication.Log("RequestAccessUsingCertificate enter.");

            AzureAuthentication.m_stringAzureTenantId = stringTenantId_in;
            AzureAuthentication.m_stringAzureApplicationId = stringApplicationId_in;
            // Matched as a subject distinguished name, such as "CN=MyApp", against the local
            // machine's personal certificate store by GetCertificateFromLocalStore.
            AzureAuthentication.m_stringCertificateNameInLocalStore = stringCertificateNameInLocalStore_in;
            AzureAuthentication.Log("RequestAccessUsingCertificate: Certificate=" + AzureAuthentication.m_stringCertificateNameInLocalStore);

            AzureAuthentication.m_enumAuthenticationMethod = _enumAuthenticationMethod.Certificate;
            AzureAuthentication.m_stringErrorMessage = null;


            // If no usable certificate is found, this returns false while m_stringErrorMessage is
            // still null. The reason for that case is written only to the trace output.
            l_boolResult = AzureAuthentication.GetAccess(stringFunctionName_in);

            if (AzureAuthentication.m_stringErrorMessage != null)
            {
                AzureAuthentication.Log("RequestAccessUsingCertificate ERROR: " + m_stringErrorMessage);
            }
            
            return l_boolResult;
        }
        #endregion

        #region Access Token dictionary
        public static string GetAccessToken(string stringResourceId_in)
        {
            string l_stringAccessToken = null;
            if (AzureAuthentication.m_DictionaryAccessTokens.ContainsKey(stringResourceId_in))
            {
                l_stringAccessToken = AzureAuthentication.m_DictionaryAccessTokens[stringResourceId_in];
            }
            return l_stringAccessToken;
        }

        /// <summary>
        /// Stores the token over any earlier one for the resource id, which may have expired.
        /// </summary>
        public static bool SetAccessToken(string stringResourceId_in, string stringAccessToken_in)
        {
            bool l_boolResult = false;

            // The indexer adds or replaces, so repeated fetches for one resource never hit a
            // duplicate key. A null resource id throws ArgumentNullException here.
            AzureAuthentication.m_DictionaryAccessTokens[stringResourceId_in] = stringAccessToken_in;
            AzureAuthentication.Log(String.Format(@"SetAccessToken enter for {0}: {1}.", stringResourceId_in, stringAccessToken_in));
            // The result is true whenever the store completes, and callers forward it as their own
            // success flag.
            l_boolResult = true;
            return l_boolResult;
        }
        #endregion

        #region Resources
        /// <summary>
        /// Callers that pass these accessor results as resource ids get the same strings on store
        /// and lookup, so keys cannot drift apart.
        /// </summary>
        public static string GetResourceGraphApiURI()
        {
            return AzureAuthentication.m_stringResourceGraphApiURI;
        }

        public static string GetResourceLogAnalyticsURI()
        {
            return AzureAuthentication.m_stringResourceLogAnalyticsURI;
        }

        public static string GetResourceLogAnalyticsURIV2()
        {
            return AzureAuthentication.m_stringResourceLogAnalyticsURIV2;
        }

        public static string GetResourceVerifiableCredentialsURI()
        {
            return AzureAuthentication.m_stringResourceVerifiableCredentialsURI;
        }

        public static string GetResourceGraphApiInternalId()
        {
            return AzureAuthentication.m_stringResourceGraphApiInternalId;
        }
        #endregion
        #endregion

        #region Get Access private functions
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication - Get Access private functions                ##### */
        /* ######################################################################################## */
        private static bool GetAccess(string stringFunctionName_in)
        {
            AzureAuthentication.Log(String.Format(@"GetAccess enter for {0}.", stringFunctionName_in));
            bool l_boolResult = false;
            
            // A null or empty function name returns false without any request and without setting
            // error text.
            if (false == String.IsNullOrEmpty(stringFunctionName_in))
            {
                // The match is exact and case-sensitive, so "loganalytics" or any unknown name
                // falls to the default branch and requests a Microsoft Graph token.
                switch (stringFunctionName_in)
                {
                case "LogAnalytics":
                    l_boolResult = AzureAuthentication.GetAccessLogAnalytics(stringFunctionName_in);
                    break;

                case "VerifiableCredentials":
                    l_boolResult = AzureAuthentication.GetAccessVerifiableCredentials(stringFunctionName_in);
                    break;

                default:
                    l_boolResult = AzureAuthentication.GetAccessGraphApi(stringFunctionName_in);
                    break;
                }
            }
            return l_boolResult;
        }

        private static bool GetAccessLogAnalytics(string stringFunctionName_in)
        {
            AzureAuthentication.Log(String.Format(@"GetAccessLogAnalytics enter for {0}.", stringFunctionName_in));

            bool l_boolResult = AzureAuthentication.GetAccessTokenForResource(AzureAuthentication.GetResourceLogAnalyticsURI());
            if (l_boolResult)
            {
                AzureAuthentication.Log("GetAccessGraphApi: have token for: " + GetResourceLogAnalyticsURI() + ": " + GetAccessToken(GetResourceLogAnalyticsURI()));
            }

            return l_boolResult;
        }

        private static bool GetAccessGraphApi(string stringFunctionName_in)
        {
            AzureAuthentication.Log(String.Format(@"GetAccessGraphApi enter for {0}.", stringFunctionName_in));

            // Graph is the resource for every function name that GetAccess does not match.
            bool l_boolResult = AzureAuthentication.GetAccessTokenForResource(AzureAuthentication.GetResourceGraphApiURI());
            if (l_boolResult)
            {
                AzureAuthentication.Log("GetAccessGraphApi: have token for: " + GetResourceGraphApiURI() + ": " + GetAccessToken(GetResourceGraphApiURI()));
            }

            return l_boolResult;
        }

        private static bool GetAccessVerifiableCredentials(string stringFunctionName_in)
        {
            AzureAuthentication.Log(String.Format(@"GetAccessVerifiableCredentials enter for {0}.", stringFunctionName_in));

            // The Verifiable Credentials identifier is both the requested resource and the
            // dictionary key.
            bool l_boolResult = AzureAuthentication.GetAccessTokenForResource(AzureAuthentication.GetResourceVerifiableCredentialsURI());
            if (l_boolResult)
            {
                AzureAuthentication.Log("GetAccessVerifiableCredentials: have token for: " + GetResourceVerifiableCredentialsURI() + ": " + GetAccessToken(GetResourceVerifiableCredentialsURI()));
            }

            return l_boolResult;
        }

        /// <summary>
        /// Builds the authority from the tenant id on every call, so each request goes to the
        /// tenant that was set last.
        /// </summary>
        public static string GetAzureAuthority()
        {
            AzureAuthentication.m_stringAzureAuthority = String.Format(CultureInfo.InvariantCulture, AzureAuthentication.m_stringUrlOAuth1, AzureAuthentication.m_stringAzureTenantId);
            return AzureAuthentication.m_stringAzureAuthority;
        }

        /*
         * GetAccessTokenForResource:
         * The function which Gets the access token for the specific Resocurce ID:
         * RETURNS if successful.
         */
        private static bool GetAccessTokenForResource(string stringResourceId_in)
        {
            bool l_boolResult = false;

            AzureAuthentication.Log(String.Format(@"GetAccessTokenForResource enter for {0}.", stringResourceId_in));
            try
            {
                // A fresh context per request binds it to the current tenant. The acquisition
                // helpers read this field, so it is assigned before the dispatch below.
                AzureAuthentication.m_AuthenticationContext = new AuthenticationContext(AzureAuthentication.GetAzureAuthority());

                if (AzureAuthentication.m_enumAuthenticationMethod == _enumAuthenticationMethod.UserIdPassword)
                {
                    l_boolResult = AzureAuthentication.GetAccessTokenForResourceUsingUserIdPassword(stringResourceId_in);
                }
                else if (AzureAuthentication.m_enumAuthenticationMethod == _enumAuthenticationMethod.Certificate)
                {
                    l_boolResult = AzureAuthentication.GetAccessTokenForResourceUsingCertificate(stringResourceId_in);
                }
                else if (AzureAuthentication.m_enumAuthenticationMethod == _enumAuthenticationMethod.ApplicationSecret)
                {
                    l_boolResult = AzureAuthentication.GetAccessTokenForResourceUsingApplicationSecret(stringResourceId_in);
                }
            }
            catch (Exception e)
            {
                // This catch covers exceptions from the store lookup, the context constructor, or
                // a faulted Task.Wait. For a faulted task, only the outer AggregateException's
                // message is kept, and false is returned.
                AzureAuthentication.m_stringErrorMessage = e.Message;
            }
            return l_boolResult;
        }
        #endregion

        #region Authentication methods

        #region Authentication methods / UserIdPassword
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication                                                ##### */
        /* ###   METHOD: GetAccessTokenForResourceUsingUserIdPassword                             ### */
        /* ######################################################################################## */
        private static bool GetAccessTokenForResourceUsingUserIdPassword(string stringResourceId_in)
        {
            AzureAuthentication.Log("GetAccessTokenForResourceUsingUserIdPassword enter.");
            // The V1 call only acquires the token. It is copied into the dictionary here, which
            // also clears the result field before the next request.
            bool l_boolResult = GetAccessTokenForResourceUsingUserIdPasswordV1(stringResourceId_in);
            if (l_boolResult)
            {
                SetAccessTokenFromAuthenticationResult(stringResourceId_in);
            }
            return l_boolResult;
        }

        private static bool GetAccessTokenForResourceUsingUserIdPasswordV1(string stringResourceId_in)
        {
            AzureAuthentication.Log("GetAccessTokenForResourceUsingUserIdPasswordV1 enter.");

            // Task.Run starts the async method on a thread-pool thread, so its awaits resume there
            // instead of on the blocked calling thread. Wait rethrows any escaping exception as an
            // AggregateException.
            Task.Run(() => { return GetAADTokenUsingUserIdPassword(stringResourceId_in); }).Wait();

            // Success is read from the shared result field, not from the task's return code. The
            // success paths null that field after storing, so a non-null value comes from this
            // acquisition.
            return (null != AzureAuthentication.m_AuthenticationResultForAcquireToken);
        }

        /// <summary>
        /// Returns 0 on success, -1 after a recorded error, or -2 when no result was obtained.
        /// Callers in this class judge success by the result field instead of this code.
        /// </summary>
        static async Task<int> GetAADTokenUsingUserIdPassword(string stringResourceId_in)
        {
            int l_intReturnCode = 0;
            int retryCount = 0;
            bool retry = false;

            AzureAuthentication.Log("GetAADTokenUsingUserIdPassword enter.");

            // The credential is built once and reused for every attempt of the loop.
            UserCredential l_UserCredential = new UserPasswordCredential(AzureAuthentication.m_stringUserId, AzureAuthentication.m_stringPassword);
            do
            {
                // Cleared on each pass, so only a temporarily_unavailable error repeats the loop.
                retry = false;
                try
                {
                    AzureAuthentication.m_AuthenticationResultForAcquireToken = await AuthenticationContextIntegratedAuthExtensions.AcquireTokenAsync(
                                                   AzureAuthentication.m_AuthenticationContext,
                                                   stringResourceId_in,
                                                   AzureAuthentication.m_stringAzureApplicationId,
                                                   l_UserCredential);
                }
                catch (AdalException e)
                {
                    // Only this ADAL error code is retried. Trace: attempt 1 fails, count 1, sleep
                    // 3 s, loop; attempt 2, count 2; attempt 3, count 3, sleep. The condition
                    // retryCount < 3 then ends the loop, giving at most three attempts and nine
                    // seconds of sleep.
                    if (e.ErrorCode == "temporarily_unavailable")
                    {
                        retry = true;
                        retryCount++;
                        // Thread.Sleep blocks the pool thread running this method rather than
                        // yielding with an awaited delay.
                        Thread.Sleep(3000);

                        // In a do-while, continue jumps to the loop condition, so the count limit
                        // still applies.
                        continue;
                    }
                    // Any other ADAL error is final. It is logged and recorded with a timestamp,
                    // and the loop ends because retry stays false.
                    AzureAuthentication.Log(e.Message);

                    AzureAuthentication.m_stringErrorMessage = String.Format("GetAADTokenUsingUserIdPassword: An error occurred while acquiring a token\nTime: {0}\nError: {1}\n",
                        DateTime.Now.ToString(),
                        e.Message);

                    l_intReturnCode = -1;
                }
                catch (Exception exc)
                {
                    // Retry was reset at the top of the pass and is not set on this path, so the
                    // Retry line reads False.
                    AzureAuthentication.m_stringErrorMessage = String.Format("GetAADTokenUsingUserIdPassword: An error occurred while acquiring a token\nTime: {0}\nError: {1}\nRetry: {2}\n",
                        DateTime.Now.ToString(),
                        exc.ToString(),
                        retry.ToString());

                    l_intReturnCode = -1;
                }

            } while ((retry == true) && (retryCount < 3));

            // Also true after three temporary failures, which record no error text of their own.
            if (null == AzureAuthentication.m_AuthenticationResultForAcquireToken)
            {
                // Appends to the error text. When no earlier text exists, concatenating onto null
                // yields just this line; after an error, it follows the recorded details.
                AzureAuthentication.m_stringErrorMessage += "GetAADTokenUsingUserIdPassword: Canceling attempt to contact service.\n";
                l_intReturnCode = -2;
            }
            return l_intReturnCode;
        }

        /// <summary>
        /// Posts the user id and password stored by RequestAccessUsingUserIdPassword as a password
        /// grant to the v2.0 token endpoint, with the token as bearer, and caches the access_token
        /// from the JSON reply. Returns false on any HTTP or parse failure.
        /// </summary>
        public static bool GetAccessTokenForResourceUsingUserIdPasswordV2(string stringResourceId_in, string stringAccessToken_in)
        {
            bool l_boolResult = false;
            AzureAuthentication.Log("GetAccessTokenForResourceUsingUserIdPasswordV2 enter.");

            string l_stringUriTemplate = @"grant_type=password&client_id={0}&scope={1}&username={2}&password={3}";
            string l_stringUri = AzureAuthentication.GetAzureAuthority();
            l_stringUri += AzureAuthentication.m_stringOAuth2TokenSuffix;

            // The v2.0 endpoint takes the resource as its default scope, URL-encoded because resource
            // ids are URIs containing ':' and '/'.
            string l_stringEncodedResourceId = HttpUtility.UrlEncode(stringResourceId_in.TrimEnd('/') + "/.default");

            // Example for Graph: the scope becomes "https%3a%2f%2fgraph.microsoft.com%2f.default".
            // The user id and password are encoded so characters such as '&' or '+' cannot split
            // or alter form fields. The application id is inserted unencoded.
            string l_stringRequestContent = string.Format(l_stringUriTemplate, AzureAuthentication.m_stringAzureApplicationId, l_stringEncodedResourceId, HttpUtility.UrlEncode(AzureAuthentication.m_stringUserId), HttpUtility.UrlEncode(AzureAuthentication.m_stringPassword));
            string l_stringRequestResult = string.Empty;

            HttpWebRequest l_webRequest = (HttpWebRequest)WebRequest.Create(l_stringUri);
            l_webRequest.Method = "POST";
            l_webRequest.Headers.Add("Authorization", string.Format(CultureInfo.InvariantCulture, "Bearer {0}", stringAccessToken_in));
            // The values are URL-encoded, so ASCII encoding keeps them whole.
            byte[] byte1 = Encoding.ASCII.GetBytes(l_stringRequestContent);
            l_webRequest.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the byte count written below, or the request stream rejects
            // the write.
            l_webRequest.ContentLength = byte1.Length;

            try
            {
                // GetRequestStream opens the connection. The body is written and the stream closed
                // before GetResponse sends the request and waits for the reply.
                Stream newStream = l_webRequest.GetRequestStream();
                newStream.Write(byte1, 0, byte1.Length);
                newStream.Close();

                // A non-success HTTP status makes GetResponse throw a WebException carrying the
                // response, which is handled below.
                HttpWebResponse webResponse = (HttpWebResponse)l_webRequest.GetResponse();

                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    l_stringRequestResult = sr.ReadToEnd();

                    AzureAuthentication.m_AccessTokenForWebApp = new AccessTokenForWebApp();
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(l_stringRequestResult));

                    // JSON keys map onto the DataMember names. Keys without a matching member are
                    // ignored, and a missing access_token leaves that property null.
                    AzureAuthentication.m_AccessTokenForWebApp = (AzureAuthentication.AccessTokenForWebApp)new DataContractJsonSerializer(AzureAuthentication.m_AccessTokenForWebApp.GetType()).ReadObject(ms);

                    // The token is stored under the resource id the caller passed, not under the
                    // scope string that was sent.
                    l_boolResult = SetAccessTokenFromAccessTokenForWebApp(stringResourceId_in);
                }
                webResponse.Close();
                webResponse.Dispose();
            }
            catch (WebException webException) when (webException.Response != null)
            {
                // Only errors that carry an HTTP response are caught here and their body recorded;
                // one with no response (a timeout, a name that does not resolve) is caught below.
                using (Stream str = webException.Response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(str))
                    {
                        AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(1): " + sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                // Also catches a JSON parse failure from ReadObject; only the exception message is
                // kept, without the reply body.
                AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(2): " + e.Message;
            }

            return l_boolResult;
        }
        #endregion

        #region Authentication methods / Certificate
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication                                                ##### */
        /* ###   METHOD: GetAccessTokenForResourceUsingCertificate                                ### */
        /* ######################################################################################## */
        private static bool GetAccessTokenForResourceUsingCertificate(string stringResourceId_in)
        {
            AzureAuthentication.Log("GetAccessTokenForResourceUsingCertificate enter.");
            // The certificate path uses the ADAL client-assertion flow of the V1 method.
            return AzureAuthentication.GetAccessTokenForResourceUsingCertificateV1(stringResourceId_in);
        }

        static int GetCertificateFromLocalStore()
        {
            int l_intResult = 0;
            // Constructed with only a location, X509Store opens the local machine's personal (My)
            // store. The certificate with its private key must be installed there, and the process
            // needs read access to it.
            X509Store store = new X509Store(StoreLocation.LocalMachine);
            AzureAuthentication.Log("GetCertificateFromLocalStore enter.");
            try
            {
                store.Open(OpenFlags.ReadOnly);

                // Two filters apply in turn: certificates valid at the current local time, then
                // those whose subject distinguished name matches the configured name. The false
                // argument keeps matches without chain validation.
                X509Certificate2Collection cer = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false)
                                                                   .Find(X509FindType.FindBySubjectDistinguishedName, AzureAuthentication.m_stringCertificateNameInLocalStore, false);
                if (cer.Count != 0)
                {
                    // With several matches, such as a renewed certificate beside the old one, the
                    // one with the latest NotBefore date is chosen.
                    AzureAuthentication.m_X509Certificate2 = cer.OfType<X509Certificate2>().OrderByDescending(c => c.NotBefore).First();
                    if (AzureAuthentication.m_X509Certificate2 != null)
                    {
                        AzureAuthentication.Log("GetCertificateFromLocalStore: Cert: " + AzureAuthentication.m_X509Certificate2.FriendlyName);
                        // Without a private key the client assertion cannot be signed, so -1 stops
                        // the token request. The certificate nonetheless stays in
                        // m_X509Certificate2.
                        if (false == AzureAuthentication.m_X509Certificate2.HasPrivateKey)
                        {
                            AzureAuthentication.Log("GetCertificateFromLocalStore ERROR: certificate in the store needs to have the private key.");
                            l_intResult = -1;
                        }
                    }
                    else
                    {
                        l_intResult = -2;
                    }
                }
                else
                {
                    // -3 means no certificate was both time-valid and matching the name.
                    l_intResult = -3;
                }
            }
            finally
            {
                // The store is closed even when Open or Find throws. Such an exception still
                // propagates up to GetAccessTokenForResource.
                store.Close();
            }
            // A nonzero code is traced but never copied into m_stringErrorMessage.
            if (0 != l_intResult)
            {
                AzureAuthentication.Log("GetCertificateFromLocalStore ERROR: could not get certificate from local store.");
            }
            return l_intResult;
        }

        private static bool GetAccessTokenForResourceUsingCertificateV1(string stringResourceId_in)
        {
            bool l_boolResult = false;

            AzureAuthentication.Log("GetAccessTokenForResourceUsingCertificateV1 enter.");

            // A nonzero lookup result skips the request entirely, so this returns false without
            // setting error text.
            if (0 == GetCertificateFromLocalStore())
            {
                // Blocks on the acquisition as the password path does. Success is again read from
                // the shared result field.
                Task.Run(() => { return GetAADTokenUsingCertificate(stringResourceId_in); }).Wait();
                l_boolResult = (null != AzureAuthentication.m_AuthenticationResultForAcquireToken);
                if (l_boolResult)
                {
                    SetAccessTokenFromAuthenticationResult(stringResourceId_in);
                }
            }
            return l_boolResult;
        }

        static async Task<int> GetAADTokenUsingCertificate(string stringResourceId_in)
        {
            int l_intReturnCode = 0;
            int retryCount = 0;
            bool retry = false;

            AzureAuthentication.Log(String.Format(@"GetAADTokenUsingCertificate enter.", stringResourceId_in));

            // The assertion pairs the application id with the certificate found by
            // GetCertificateFromLocalStore, which must have run first. A new assertion is built on
            // every call.
            AzureAuthentication.m_ClientAssertionCertificate = new ClientAssertionCertificate(AzureAuthentication.m_stringAzureApplicationId, AzureAuthentication.m_X509Certificate2);
            do
            {
                retry = false;
                try
                {
                    // ADAL signs a client assertion with the certificate's private key and
                    // requests an application token for the resource.
                    AzureAuthentication.m_AuthenticationResultForAcquireToken =
                        await AzureAuthentication.m_AuthenticationContext.AcquireTokenAsync(stringResourceId_in, AzureAuthentication.m_ClientAssertionCertificate);
                }
                catch (AdalException e)
                {
                    // Other ADAL errors leave no detail: the pass ends with retry false, and the
                    // null check below supplies the only error text.
                    if (e.ErrorCode == "temporarily_unavailable")
                    {
                        retry = true;
                        retryCount++;
                        // No continue is needed; control reaches the loop condition anyway, giving
                        // the same three-attempt limit as the password path.
                        Thread.Sleep(3000);
                    }
                }
                catch (Exception exc)
                {
                    AzureAuthentication.m_stringErrorMessage = String.Format("GetAADTokenUsingCertificate: An error occurred while acquiring a token\nTime: {0}\nError: {1}\nRetry: {2}\n",
                        DateTime.Now.ToString(),
                        exc.ToString(),
                        retry.ToString());

                    l_intReturnCode = -1;
                }
            } while ((retry == true) && (retryCount < 3));

            if (null == AzureAuthentication.m_AuthenticationResultForAcquireToken)
            {
                // Assigns rather than appends, so this text replaces any exception details
                // recorded inside the loop.
                AzureAuthentication.m_stringErrorMessage = "GetAADTokenUsingCertificate: Canceling attempt to contact service.\n";
                l_intReturnCode = -2;
            }
            return l_intReturnCode;
        }

        /// <summary>
        /// Two steps: an ADAL token is acquired with the certificate, then V2_1 posts it to the
        /// v2.0 endpoint. The dictionary entry comes only from that second reply.
        /// </summary>
        private static bool GetAccessTokenForResourceUsingCertificateV2(string stringResourceId_in)
        {
            bool l_boolResult = false;

            AzureAuthentication.Log("GetAccessTokenForResourceUsingCertificateV2 enter.");

            if (0 == GetCertificateFromLocalStore())
            {
                Task.Run(() => { return GetAADTokenUsingCertificate(stringResourceId_in); }).Wait();
                l_boolResult = (null != AzureAuthentication.m_AuthenticationResultForAcquireToken);
                if (l_boolResult)
                {
                    string l_stringAccessToken = AzureAuthentication.m_AuthenticationResultForAcquireToken.AccessToken;
                    // Clearing the field keeps the ADAL token out of the dictionary, so this
                    // method's result depends only on V2_1.
                    AzureAuthentication.m_AuthenticationResultForAcquireToken = null;

                    l_boolResult = GetAccessTokenForResourceUsingCertificateV2_1(stringResourceId_in, l_stringAccessToken);
                }
            }
            return l_boolResult;
        }

        private static bool GetAccessTokenForResourceUsingCertificateV2_1(string stringResourceId_in, string stringAccessToken_in)
        {
            bool l_boolResult = false;
            AzureAuthentication.Log("GetAccessTokenForResourceUsingCertificateV2_1 enter.");

            // The client_credentials form carries the resource id, the JWT-bearer assertion type
            // and, as client_assertion, the passed token. The token is inserted unencoded; a JWT
            // uses only base64url characters and dots, which need no form encoding.
            string l_stringUriTemplate = @"grant_type=client_credentials&client_id={0}&resource={1}&client_assertion_type={2}&client_assertion={3}";
            string l_stringUri = AzureAuthentication.GetAzureAuthority();
            l_stringUri += AzureAuthentication.m_stringOAuth2TokenSuffix;

            string l_stringEncodedResourceId = HttpUtility.UrlEncode(stringResourceId_in);

            string l_stringClient_Assertion_TypeCertificate = HttpUtility.UrlEncode(AzureAuthentication.m_stringClient_Assertion_TypeCertificate);

            string l_stringRequestContent = string.Format(l_stringUriTemplate,
                                                    AzureAuthentication.m_stringAzureApplicationId,
                                                    l_stringEncodedResourceId,
                                                    l_stringClient_Assertion_TypeCertificate,
                                                    stringAccessToken_in);
            string l_stringRequestResult = string.Empty;

            HttpWebRequest l_webRequest = (HttpWebRequest)WebRequest.Create(l_stringUri);
            l_webRequest.Method = "POST";
            byte[] byte1 = Encoding.ASCII.GetBytes(l_stringRequestContent);
            l_webRequest.ContentType = "application/x-www-form-urlencoded";
            l_webRequest.ContentLength = byte1.Length;

            try
            {
                Stream newStream = l_webRequest.GetRequestStream();
                newStream.Write(byte1, 0, byte1.Length);
                newStream.Close();

                HttpWebResponse webResponse = (HttpWebResponse)l_webRequest.GetResponse();

                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    l_stringRequestResult = sr.ReadToEnd();

                    AzureAuthentication.m_AccessTokenForWebApp = new AccessTokenForWebApp();
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(l_stringRequestResult));
                    AzureAuthentication.m_AccessTokenForWebApp = (AzureAuthentication.AccessTokenForWebApp)new DataContractJsonSerializer(AzureAuthentication.m_AccessTokenForWebApp.GetType()).ReadObject(ms);

                    l_boolResult = SetAccessTokenFromAccessTokenForWebApp(stringResourceId_in);
                }
                webResponse.Close();
                webResponse.Dispose();
            }
            catch (WebException webException) when (webException.Response != null)
            {
                using (Stream str = webException.Response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(str))
                    {
                        // The token endpoint's error body is kept whole in the error text.
                        AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(1): " + sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(2): " + e.Message;
            }

            return l_boolResult;
        }
        #endregion

        #region Authentication methods / ApplicationSecret
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication                                                ##### */
        /* ###   METHOD: GetAccessTokenForResourceUsingApplicationSecret                          ### */
        /* ######################################################################################## */
        private static bool GetAccessTokenForResourceUsingApplicationSecret(string stringResourceId_in)
        {
            AzureAuthentication.Log("GetAccessTokenForResourceUsingApplicationSecret enter.");
            // The secret path uses the ADAL client-credential flow of the V1 method.
            return AzureAuthentication.GetAccessTokenForResourceUsingSecretKeyV1(stringResourceId_in);
        }

        private static bool GetAccessTokenForResourceUsingSecretKeyV1(string stringResourceId_in)
        {
            AzureAuthentication.Log("GetAccessTokenForResourceUsingSecretKeyV1 enter.");
            // Unlike the other two ADAL paths, an exception escaping the task is caught here. Its
            // full detail is recorded instead of reaching GetAccessTokenForResource's handler.
            try
            {
                Task.Run(() => { return GetAADTokenUsingSecretKey(stringResourceId_in); }).Wait();
            }
            catch (AggregateException e)
            {
                AzureAuthentication.m_stringErrorMessage = String.Format("GetAccessTokenForResourceUsingSecretKeyV1: An error occurred while acquiring a token\nTime: {0}\nError: {1}", 
                    DateTime.Now.ToString(), 
                    e.ToString());
            }

            // Same success test as the other ADAL paths. The result field is cleared once the
            // token has been stored.
            bool l_boolResult = (null != AzureAuthentication.m_AuthenticationResultForAcquireToken);
            if (l_boolResult)
            {
                SetAccessTokenFromAuthenticationResult(stringResourceId_in);
            }

            return l_boolResult;
        }

        static async Task<int> GetAADTokenUsingSecretKey(string stringResourceId_in)
        {
            int l_intReturnCode = 0;
            int retryCount = 0;
            bool retry = false;

            AzureAuthentication.Log("GetAADTokenUsingSecretKey enter.");

            // Built once per call from the values stored by RequestAccessUsingApplicationSecret.
            AzureAuthentication.m_ClientCredential = new ClientCredential(AzureAuthentication.m_stringAzureApplicationId, AzureAuthentication.m_AzureApplicationSecret);
            do
            {
                // Sets the process-wide protocol for later ServicePointManager connections to TLS
                // 1.2 only, replacing other enabled versions. It is repeated before every attempt
                // and affects all HttpWebRequest traffic in the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                retry = false;
                try
                {
                    AzureAuthentication.m_AuthenticationResultForAcquireToken = 
                        await AzureAuthentication.m_AuthenticationContext.AcquireTokenAsync(stringResourceId_in, AzureAuthentication.m_ClientCredential);
                }
                catch (AdalException e)
                {
                    // Temporary unavailability is traced and retried, up to three attempts in all.
                    // Other ADAL errors end the loop with no text, leaving the null result for the
                    // check below.
                    if (e.ErrorCode == "temporarily_unavailable")
                    {
                        AzureAuthentication.Log(string.Format("GetAADTokenUsingSecretKey {0}: {1}", e.ErrorCode, e.Message));
                        retry = true;
                        retryCount++;
                        Thread.Sleep(3000);
                    }
                }
                catch (Exception exc)
                {
                    AzureAuthentication.m_stringErrorMessage = String.Format("GetAADTokenUsingSecretKey: An error occurred while acquiring a token\nTime: {0}\nError: {1}\nRetry: {2}\n",
                         DateTime.Now.ToString(),
                         exc.ToString(),
                         retry.ToString());

                    l_intReturnCode = -1;
                }
            } while ((retry == true) && (retryCount < 3));

            // The cancel text is written only when nothing was recorded, so exception details from
            // the loop survive and the code stays -1. The entry method resets the text, so text
            // from an earlier request does not suppress this line.
            if ((null == AzureAuthentication.m_AuthenticationResultForAcquireToken) && (m_stringErrorMessage == null))
            {
                AzureAuthentication.m_stringErrorMessage = "GetAADTokenUsingSecretKey: Canceling attempt to contact service.\n";
                l_intReturnCode = -2;
            }
            return l_intReturnCode;
        }

        /// <summary>
        /// The secret flow as a direct HTTP request: it posts to the v2.0 token endpoint and parses
        /// the JSON reply like the other V2 methods.
        /// </summary>
        private static bool GetAccessTokenForResourceUsingSecretKeyV2(string stringResourceId_in)
        {
            bool l_boolResult = false;

            AzureAuthentication.Log("GetAccessTokenForResourceUsingSecretKeyV2 enter.");

            // Example body: "grant_type=client_credentials&client_id=<app
            // id>&resource=https%3a%2f%2fgraph.microsoft.com%2f&client_secret=<encoded secret>".
            // Encoding the secret keeps characters like '+' or '=' from being read as form syntax.
            string l_stringUriTemplate = @"grant_type=client_credentials&client_id={0}&resource={1}&client_secret={2}";
            string l_stringUri = AzureAuthentication.GetAzureAuthority();
            l_stringUri += AzureAuthentication.m_stringOAuth2TokenSuffix;

            string l_stringEncodedResourceId = HttpUtility.UrlEncode(stringResourceId_in);

            string l_stringEncodedClientSecret = HttpUtility.UrlEncode(AzureAuthentication.m_AzureApplicationSecret);

            string l_stringRequestContent = string.Format(l_stringUriTemplate, AzureAuthentication.m_stringAzureApplicationId, l_stringEncodedResourceId, l_stringEncodedClientSecret);
            string l_stringRequestResult = string.Empty;

            HttpWebRequest l_webRequest = (HttpWebRequest)WebRequest.Create(l_stringUri);
            l_webRequest.Method = "POST";
            byte[] byte1 = Encoding.ASCII.GetBytes(l_stringRequestContent);
            l_webRequest.ContentType = "application/x-www-form-urlencoded";
            l_webRequest.ContentLength = byte1.Length;

            try
            {
                Stream newStream = l_webRequest.GetRequestStream();
                newStream.Write(byte1, 0, byte1.Length);
                newStream.Close();

                HttpWebResponse webResponse = (HttpWebResponse)l_webRequest.GetResponse();

                using (StreamReader sr = new StreamReader(webResponse.GetResponseStream()))
                {
                    l_stringRequestResult = sr.ReadToEnd();

                    AzureAuthentication.m_AccessTokenForWebApp = new AccessTokenForWebApp();
                    MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(l_stringRequestResult));
                    AzureAuthentication.m_AccessTokenForWebApp = (AccessTokenForWebApp)new DataContractJsonSerializer(AzureAuthentication.m_AccessTokenForWebApp.GetType()).ReadObject(ms);

                    l_boolResult = SetAccessTokenFromAccessTokenForWebApp(stringResourceId_in);
                }
                webResponse.Close();
                webResponse.Dispose();
            }
            catch (WebException webException) when (webException.Response != null)
            {
                using (Stream str = webException.Response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(str))
                    {
                        AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(1): " + sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                AzureAuthentication.m_stringErrorMessage = "HttpWebResponse(2): " + e.Message;
            }

            return l_boolResult;
        }
        #endregion

        #region Set Access Token Helper Methods
        /// <summary>
        /// Moves the ADAL token into the dictionary and clears the result field.
        /// </summary>
        private static bool SetAccessTokenFromAuthenticationResult(string stringResourceId_in)
        {
            bool l_boolResult = true;
            if (null != AzureAuthentication.m_AuthenticationResultForAcquireToken)
            {
                AzureAuthentication.Log(String.Format(@"SetAccessTokenFromAuthenticationResult for {0} : {1}.", 
                    stringResourceId_in,
                    AzureAuthentication.m_AuthenticationResultForAcquireToken.AccessToken));

                // The store result is returned, and the field is nulled afterwards. Each ADAL
                // token is therefore stored once, and the next acquisition starts with an empty
                // field.
                l_boolResult = SetAccessToken(stringResourceId_in, AzureAuthentication.m_AuthenticationResultForAcquireToken.AccessToken);
                AzureAuthentication.m_AuthenticationResultForAcquireToken = null;
            }
            else
            {
                AzureAuthentication.m_stringErrorMessage = String.Format("SetAccessTokenFromAuthenticationResult: ERROR: AuthenticationResult is null");
                l_boolResult = false;
            }
            return l_boolResult;
        }

        /// <summary>
        /// Copies the access_token of the last parsed JSON reply and leaves m_AccessTokenForWebApp
        /// in place. The parsed token_type and expires_in stay readable afterwards.
        /// </summary>
        private static bool SetAccessTokenFromAccessTokenForWebApp(string stringResourceId_in)
        {
            bool l_boolResult = true;

            AzureAuthentication.Log("SetAccessTokenFromAccessTokenForWebApp enter.");
            if (null != AzureAuthentication.m_AccessTokenForWebApp)
            {
                l_boolResult = SetAccessToken(stringResourceId_in, AzureAuthentication.m_AccessTokenForWebApp.access_token);
            }
            else
            {
                AzureAuthentication.m_stringErrorMessage = String.Format("SetAccessTokenFromAccessTokenForWebApp: ERROR: AccessTokenForWebApp is null");
                l_boolResult = false;
            }

            return l_boolResult;
        }
        #endregion
        #endregion

        #region Classes
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication                                                ##### */
        /* ###   CLASS: AccessTokenForWebApp                                                      ### */
        /* ######################################################################################## */
        /// <summary>
        /// Object contract used to represent the access token provided by the 
        /// Azure AD OAuth service.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        public class AccessTokenForWebApp
        {
            /// <summary>
            /// A DataMember without a Name uses the property name, so these names must match the
            /// JSON keys of the token reply exactly.
            /// </summary>
            [System.Runtime.Serialization.DataMember()]
            public string token_type { get; set; }

            /// <summary>
            /// Token lifetime in seconds, as given in the endpoint's reply.
            /// </summary>
            [System.Runtime.Serialization.DataMember()]
            public ulong expires_in { get; set; }

            /// <summary>
            /// The bearer token that SetAccessTokenFromAccessTokenForWebApp stores in the
            /// dictionary.
            /// </summary>
            [System.Runtime.Serialization.DataMember()]
            public string access_token { get; set; }
        }
        #endregion

        #region Logging methods
        /* ######################################################################################## */
        /* ##### static class AzureAuthentication - Logging methods                             ##### */
        /* ######################################################################################## */
        public static void Log(string stringLogData_in)
        {
            // Output goes to the configured trace listeners, and the call compiles to nothing
            // unless the TRACE symbol is defined. With only the default listener, it reaches the
            // debugger output.
            System.Diagnostics.Trace.WriteLine(stringLogData_in);
        }
        #endregion
    }
    /* ####################################################################################### */
    /* ##### static class AzureAuthentication - Single - StaticClass -- END                  ##### */
    /* ######################################################################################## */
    #endregion
}
