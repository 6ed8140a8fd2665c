/*
 * Talks to a JSON-over-HTTP user service at a base URL and keeps the current SessionInfo in
 * memory. Each request goes through a lazily created HttpClient, whose cookie container carries
 * the server's cookies from one call to the next. Execute then turns any non-200 response into an
 * exception with the response body as its message. Login posts credentials and stores the returned
 * session, and Logout posts to the server and then switches to the shared guest session.
 * CurrentUser reads whichever session is current and falls back to the guest.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Belrelio.SaaS.Client
{
    public class UserService : IUserService
    {
        private string _baseUrl;
        private HttpClient _http;
        private SessionInfo currentSession;

        public UserService(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        /// <summary>
        /// Created on first use and reused afterwards, so cookies set during login are sent with
        /// later calls such as logout.
        /// </summary>
        private HttpClient Http
        {
            get
            {
                if (_http == null)
                {
                    var cookies = new CookieContainer();
                    var handler = new HttpClientHandler();
                    handler.CookieContainer = cookies;
                    handler.UseCookies = true;
                    _http = new HttpClient(handler);
                }                
                return _http;
            }
        }

        /// <summary>
        /// Joins by plain concatenation: a base of ".../api/" plus "login2" gives ".../api/login2",
        /// but without the trailing slash the two parts run together.
        /// </summary>
        private string CombineUrl(string url)
        {
            return _baseUrl + url;
        }

        private async Task<T> Get<T>(string url)
        {
            var response = await Execute(()=>Http.GetAsync(CombineUrl(url)));
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Only exactly 200 passes; 201 or 204 also throw, with the raw body as the message.
        /// </summary>
        public static async Task<HttpResponseMessage> Execute(Func<Task<HttpResponseMessage>> action)
        {
            var response = await action();
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception(await response.Content.ReadAsStringAsync());
            }
            return response;
        }

        private async Task<T> Post<T,TData>(string url, TData data)
        {
            var postData = JsonConvert.SerializeObject(data);
            var postContent = new StringContent(postData, Encoding.UTF8, "application/json");
            var response = await Execute(() => Http.PostAsync(CombineUrl(url), postContent));
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }


        /// <summary>
        /// Sends an empty JSON body for endpoints that take no input but return a result.
        /// </summary>
        private async Task<T> Post<T>(string url)
        {
            var response = await Execute(() => Http.PostAsync(CombineUrl(url), new StringContent("", Encoding.UTF8, "application/json")));
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        private async Task Post(string url)
        {
            // Builds the URL inline with the same concatenation as CombineUrl, and drops the
            // response once the status check passes.
            await Execute(() => Http.PostAsync($"{_baseUrl}{url}", new StringContent("", Encoding.UTF8, "application/json")));
        }


        public IUser CurrentUser
        {
            get
            {
                // A null currentSession, as before any login, yields the shared guest user.
                return (currentSession ?? User.GuestSession).User;
            }
        }

        public async Task Login(string email, string password)
        {
            var loginInfo = new LoginInfo() { Email = email, Password = password, RememberMe = true };
            // If the server rejects the login, Execute throws before this assignment, so the
            // previous session stays in place.
            currentSession = await Post<SessionInfo, LoginInfo>("login2", loginInfo);
        }


        private async Task ObtainSession()
        {
            currentSession = await Get<SessionInfo>("getcurrentsession");
        }


        public async Task Logout()
        {
            // The guest session is set only after the server call succeeds; if the call throws,
            // the current session is kept.
            await Post("logout");
            currentSession = User.GuestSession;
        }
        public Task ActivateCoupon(string productName, string couponCode)
        {
            throw new NotSupportedException();
        }

        public Task ChangeEMail(string password, string newEMail)
        {
            throw new NotSupportedException();
        }

        public Task ChangePassword(string oldPassword, string newPassword)
        {
            throw new NotSupportedException();
        }

        public Task ExcludeUserFromSubscription(string productName, int userId)
        {
            throw new NotSupportedException();
        }

        public Task<IList<IUserInfo>> GetSubscriptionUsers(string productName)
        {
            throw new NotSupportedException();
        }

        public Task<IUserInfo> IncluleUserToSubscription(string productName, string userLogin)
        {
            throw new NotSupportedException();
        }

        public Task RecoverPassword(string email)
        {
            throw new NotSupportedException();
        }

        public Task Register(IRegistrationInfo info)
        {
            throw new NotSupportedException();
        }

        public Task RestoreLastUser()
        {
            // Resets to the guest session locally without contacting the server.
            LoadCurrentSession();
            return Task.CompletedTask;
        }

        public Task RestoreLogin()
        {
            throw new NotSupportedException();
        }

        public Task SaveProfile(IUserProfile profile)
        {
            throw new NotSupportedException();
        }

        public Task SendFeedback(string userName, string userEMail, string text)
        {
            throw new NotSupportedException();
        }

        private void LoadCurrentSession()
        {
            currentSession = User.GuestSession;
        }
    }
}
