// Stand-in for the hosted registration web service that Belrelio.SaaS's UserService calls
// through ServiceReference.RegistrationServiceClient, and that the Android designer's client
// calls: binary SOAP messages over HTTP on 127.0.0.1, sessions in a cookie. It registers users,
// logs them in, restores their sessions and changes their profiles from what it is sent, keeping
// everything in memory. As a licence server it always refuses: every user holds only a trial
// licence, coupons and store products are never accepted, and no subscription is ever granted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace Belrelio.Stubs.RegistrationService
{
    public sealed class RegistrationServer : IDisposable
    {
        const string SessionCookie = "RegistrationSession";
        const string ActionPrefix = "urn:RegistrationService/";
        const string FaultAction = "http://www.w3.org/2005/08/addressing/soap/fault";

        readonly HttpListener listener = new HttpListener();
        readonly MessageEncoder encoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().Encoder;
        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<Guid, int> sessions = new Dictionary<Guid, int>();
        readonly object sync = new object();

        public RegistrationServer(int port)
        {
            Address = "http://127.0.0.1:" + port + "/Services/RegistrationService.svc";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// The address to give the client (BELRELIO_REGISTRATION_SERVICE).
        /// </summary>
        public string Address { get; }

        public void Start()
        {
            listener.Start();
            Task.Run(Listen);
        }

        public void Dispose()
        {
            listener.Close();
        }

        async Task Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            try
            {
                Message request = encoder.ReadMessage(context.Request.InputStream, int.MaxValue, context.Request.ContentType);
                string operation = request.Headers.Action.StartsWith(ActionPrefix) ? request.Headers.Action.Substring(ActionPrefix.Length) : request.Headers.Action;
                XElement body = (XElement)XNode.ReadFrom(request.GetReaderAtBodyContents());
                Message reply;
                try
                {
                    object result;
                    Type resultType;
                    lock (sync)
                        (result, resultType) = Call(operation, body, context);
                    XElement replyBody = new XElement(XName.Get(operation + "Response", ""));
                    if (resultType != null)
                        replyBody.Add(ToElement(result, resultType, operation + "Result"));
                    reply = Message.CreateMessage(request.Version, ActionPrefix + operation + "Response", replyBody.CreateReader());
                }
                catch (RefusedException refused)
                {
                    reply = Message.CreateMessage(request.Version, FaultCode.CreateSenderFaultCode(new FaultCode("Refused", "urn:RegistrationService")), refused.Message, FaultAction);
                    context.Response.StatusCode = 500;
                }
                reply.Headers.RelatesTo = request.Headers.MessageId;
                MemoryStream stream = new MemoryStream();
                encoder.WriteMessage(reply, stream);
                context.Response.ContentType = encoder.ContentType;
                context.Response.ContentLength64 = stream.Length;
                stream.Position = 0;
                stream.CopyTo(context.Response.OutputStream);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 400;
            }
            finally
            {
                context.Response.Close();
            }
        }

        /// <summary>
        /// Answers one operation of the service contract: the result and its type, or a null type
        /// for an operation that returns nothing. A RefusedException becomes a SOAP fault.
        /// </summary>
        (object, Type) Call(string operation, XElement body, HttpListenerContext context)
        {
            switch (operation)
            {
                case "Register":
                    {
                        XElement info = body.Element("info");
                        string email = Field(info, "EMail");
                        if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(Field(info, "Password")))
                            throw new RefusedException("An e-mail and a password are required.");
                        if (Find(email) != null)
                            throw new RefusedException("A user with this e-mail is already registered.");
                        Account account = new Account
                        {
                            Id = accounts.Count + 1,
                            EMail = email,
                            Password = Field(info, "Password"),
                            DisplayName = Field(info, "DisplayName"),
                            ApplicationName = Value(body, "applicationName"),
                            Registered = DateTime.UtcNow
                        };
                        accounts.Add(account);
                        StartSession(account, context);
                        return (ToData(account), typeof(UserData));
                    }
                case "Login":
                    {
                        Account account = Find(Value(body, "email"));
                        if (account == null || account.Password != Value(body, "password"))
                            throw new RefusedException("Wrong e-mail or password.");
                        StartSession(account, context);
                        return (ToData(account), typeof(UserData));
                    }
                case "GetCurrentSession":
                    {
                        Guid id;
                        Account account = CurrentAccount(context, out id);
                        return (new SessionInfoData { Session = new SessionData { Id = id, UserId = account.Id }, User = ToData(account) }, typeof(SessionInfoData));
                    }
                case "RestoreSession":
                    {
                        Guid id = Guid.Parse(Value(body, "sessionId"));
                        int userId = int.Parse(Value(body, "userId"));
                        int owner;
                        if (!sessions.TryGetValue(id, out owner) || owner != userId)
                            throw new RefusedException("The session has expired; please log in again.");
                        context.Response.AppendHeader("Set-Cookie", SessionCookie + "=" + id + "; path=/");
                        Account account = accounts.First(a => a.Id == userId);
                        return (new SessionInfoData { Session = new SessionData { Id = id, UserId = userId }, User = ToData(account) }, typeof(SessionInfoData));
                    }
                case "Logout":
                    {
                        Cookie cookie = context.Request.Cookies[SessionCookie];
                        Guid id;
                        if (cookie != null && Guid.TryParse(cookie.Value, out id))
                            sessions.Remove(id);
                        return (null, null);
                    }
                case "ChangeUserProfile":
                    {
                        Guid id;
                        CurrentAccount(context, out id).DisplayName = Field(body.Element("userProfile"), "DisplayName");
                        return (null, null);
                    }
                case "ChangePassword":
                    {
                        Guid id;
                        Account account = CurrentAccount(context, out id);
                        if (account.Password != Value(body, "oldPassword"))
                            throw new RefusedException("Wrong password.");
                        account.Password = Value(body, "newPassword");
                        return (null, null);
                    }
                case "ChangeEmail":
                    {
                        Guid id;
                        Account account = CurrentAccount(context, out id);
                        if (account.Password != Value(body, "password"))
                            throw new RefusedException("Wrong password.");
                        if (Find(Value(body, "newEmail")) != null)
                            throw new RefusedException("A user with this e-mail is already registered.");
                        account.EMail = Value(body, "newEmail");
                        return (null, null);
                    }
                case "RecoverPassword":
                    if (Find(Value(body, "email")) == null)
                        throw new RefusedException("No user is registered with this e-mail.");
                    // The stand-in sends no mail.
                    return (null, null);
                case "SendEmailToSupport":
                    Console.WriteLine("Support mail from " + Value(body, "email") + ": " + Value(body, "subject"));
                    return (null, null);
                case "WriteLog":
                    return (null, null);
                // The licence server: refuses every licence, so every user stays a trial user.
                case "RegisterCoupone":
                    throw new RefusedException("The coupon is not valid.");
                case "RegisterStoreProduct":
                    throw new RefusedException("The purchase could not be verified.");
                case "GetSubscriptions":
                    return (new SubscriptionData[0], typeof(SubscriptionData[]));
                case "GetSubscriptionUsers":
                    return (new UserData[0], typeof(UserData[]));
                case "IncluleUserToSubscription":
                    throw new RefusedException("You hold no subscription for " + Value(body, "productName") + ".");
                case "ExcludeUserFromSubscription":
                    return (null, null);
                default:
                    throw new RefusedException("The stand-in does not answer " + operation + ".");
            }
        }

        Account Find(string email)
        {
            return accounts.FirstOrDefault(a => string.Equals(a.EMail, email, StringComparison.OrdinalIgnoreCase));
        }

        void StartSession(Account account, HttpListenerContext context)
        {
            Guid id = Guid.NewGuid();
            sessions[id] = account.Id;
            context.Response.AppendHeader("Set-Cookie", SessionCookie + "=" + id + "; path=/");
        }

        Account CurrentAccount(HttpListenerContext context, out Guid id)
        {
            Cookie cookie = context.Request.Cookies[SessionCookie];
            int userId;
            if (cookie == null || !Guid.TryParse(cookie.Value, out id) || !sessions.TryGetValue(id, out userId))
                throw new RefusedException("You are not logged in.");
            return accounts.First(a => a.Id == userId);
        }

        /// <summary>
        /// Every user holds one trial licence for the application it registered from, 30 days long.
        /// </summary>
        static UserData ToData(Account account)
        {
            return new UserData
            {
                Id = account.Id,
                EMail = account.EMail,
                DisplayName = account.DisplayName,
                IsAdmin = false,
                Sign = "",
                Licenses = new[]
                {
                    new LicenseData
                    {
                        Email = account.EMail,
                        ExpirationDate = account.Registered.AddDays(30),
                        IsSubscriptionAdmin = false,
                        IsTrial = true,
                        LicenseType = "Trial",
                        ProductName = account.ApplicationName,
                        UserCount = 1
                    }
                }
            };
        }

        static string Value(XElement body, string name)
        {
            return body.Element(name)?.Value;
        }

        /// <summary>
        /// A member of a data contract parameter, found by its name in any namespace.
        /// </summary>
        static string Field(XElement parameter, string name)
        {
            return parameter?.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }

        static XElement ToElement(object value, Type type, string name)
        {
            XDocument document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
                new DataContractSerializer(type, name, "").WriteObject(writer, value);
            // The Android client reads the members in its own contracts, written after these.
            object android = AndroidContract.From(value);
            if (android != null)
                document.Root.Add(ToElement(android, android.GetType(), name).Elements());
            return document.Root;
        }

        sealed class RefusedException : Exception
        {
            public RefusedException(string message) : base(message) { }
        }
    }
}
