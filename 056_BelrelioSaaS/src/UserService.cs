using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Belrelio.SaaS;

/// <summary>
/// Сервис обеспечения регистрации и идентификации пользователя.
/// </summary>
public class UserService : IUserService
{
    const string pKey = "<RSAKeyValue><Modulus>36iw5m8MO8djGgDYPwr9H5pM6kwmkNj15WLAI0YFkgR6azkKSGuMcTMLCYEEijLBt3oNNxBc4wKDgae3AyT9ToQN0M47gPMHlnNrluuMMnCA97Asn6GaAFjGIkWfHmaBVZ8jRgYTK0e8NE0HOI942ZwDSDueJFjL9OINFZvs4AU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    private ServiceReference.SessionInfo? currentSession;

    /// <summary>
    /// Создает экземпляр класса.
    /// </summary>
    /// <param name="applicationName">Имя приложения, которому принадлежит продукт.</param>
    /// <param name="eMailSubject">Заголовок письма с обратной связью.</param>
    public UserService(string applicationName, string eMailSubject)
    {
        Client = new ServiceReference.RegistrationServiceClient();
        ApplicationName = applicationName;
        EMailSubject = eMailSubject;
    }

    /// <param name="applicationFolder">Folder of the application's local files.</param>
    public UserService(string applicationName, string eMailSubject, string applicationFolder)
        : this(applicationName, eMailSubject)
    {
        ApplicationFolder = applicationFolder;
    }

    private string ApplicationFolder = "Grapholite";

    /// <summary>
    /// Получает имя приложения, которому принадлежит продукт.
    /// </summary>
    public string ApplicationName { get; }

    /// <summary>
    /// Получает заголовок письма с обратной связью.
    /// </summary>
    public string EMailSubject { get; }
    private ServiceReference.RegistrationServiceClient Client { get; set; }

    /// <summary>
    /// Получает информацию о текущем пользователей
    /// </summary>
    public IUser CurrentUser => currentSession!.User;

    /// <summary>
    /// Обеспечивает восстановления состояния последнего зарегистрированного пользователя
    /// </summary>
    /// <returns>Ничего</returns>
    public async Task RestoreLastUser()
    {
        // Called at startup to bring back the last user from the local file. Any failure falls
        // back to the guest session.
        await LoadCurrentSession();
    }
    /// <summary>
    /// Выполняет вход на сервер.
    /// </summary>
    /// <param name="email">Имя электронной почты пользователя.</param>
    /// <param name="password">Пароль пользователя.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task Login(string email, string password)
    {
        await Client.LoginAsync(email, password, true);
        // Logging in alone does not update local state. The session is fetched and saved so
        // CurrentUser reflects the new user and survives a restart.
        await ObtainSession();
    }

    /// <summary>
    /// Получает информацию текущем сеансе.
    /// </summary>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    private async Task ObtainSession()
    {
        // Asks the server for its current session and stores it both in memory and in the local
        // file.
        var session = await Client.GetCurrentSessionAsync();
        await SaveCurrentSession(session);
    }
    /// <summary>
    /// Выполняет выход из приложения.
    /// </summary>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task Logout()
    {
        Client.LogoutAsync();
        // The guest session is stored so that the next start does not restore the signed-out user.
        await SaveCurrentSession(ServiceReference.User.GuestSession);
    }

    /// <summary>
    /// Высылает пароль на указанное электронный адрес.
    /// </summary>
    /// <param name="email">Адрес электронной почты.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task RecoverPassword(string email)
    {
        await Client.RecoverPasswordAsync(email);
    }

    /// <summary>
    /// Выполняет регистрацию нового пользователя и его вход в приложение.
    /// </summary>
    /// <param name="info">Информация о новом пользователе.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task Register(IRegistrationInfo info)
    {
        await Client.RegisterAsync(new ServiceReference.RegistrationInfo()
            {
                EMail = info.EMail,
                Password = info.Password,
                DisplayName = info.DisplayName
            },
            ApplicationName);
        // Registration signs the new user in, so the resulting session is fetched and saved the
        // same way as after Login.
        await ObtainSession();
    }

    /// <summary>
    /// Выполняет смену пароля.
    /// </summary>
    /// <param name="oldPassword">Текущий пароль.</param>
    /// <param name="newPassword">Новый пароль.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task ChangePassword(string oldPassword, string newPassword)
    {
        // The server session is restored first so the password change applies to the current
        // signed-in user.
        await RestoreLogin();
        await Client.ChangePasswordAsync(oldPassword, newPassword);
    }

    /// <summary>
    /// Выполняет смену электронной почты.
    /// </summary>
    /// <param name="password">Текущий пароль.</param>
    /// <param name="newEMail">Новая электронная почта.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task ChangeEMail(string password, string newEMail)
    {
        await RestoreLogin();
        await Client.ChangeEmailAsync(password, newEMail);
        // The e-mail is part of the user data, so the session is fetched again to keep CurrentUser
        // up to date.
        await ObtainSession();
    }

    /// <summary>
    /// Сохраняет внесенные изменения в профиль пользователя.
    /// </summary>
    /// <param name="profile">Информация о профиле пользователя.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task SaveProfile(IUserProfile profile)
    {
        await RestoreLogin();
        await Client.ChangeUserProfileAsync(new ServiceReference.UserProfile()
        {
            DisplayName = profile.DisplayName
        });
        // The session is re-read so that the new display name appears in CurrentUser.
        await ObtainSession();
    }

    /// <summary>
    /// Отправляет обратную связь разработчику от имени текущего пользователя.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    /// <param name="userEMail">Электронный адрес пользователя.</param>
    /// <param name="text">Текст обратной связи.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task SendFeedback(string userName, string userEMail, string text)
    {
        await RestoreLogin();
        await Client.SendEmailToSupportAsync(userName, userEMail, EMailSubject, text);
    }

    /// <summary>
    /// Обеспечивает активацию купона приложения.
    /// </summary>
    /// <param name="productName">Имя продукта, для которого активируется купон.</param>
    /// <param name="couponCode">Код активации купона.</param>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    /// <exception cref="UserException{ActivationCodeErrors}">Ошибка при активации кода.</exception>
    public async Task ActivateCoupon(string productName, string couponCode)
    {
        await RestoreLogin();
        await Client.RegisterCouponeAsync(productName, couponCode);
        // Activating a coupon can change the user's subscription, so the session is refreshed
        // afterwards.
        await ObtainSession();
    }

    /// <summary>
    /// Выполняет вход авторизованного пользователя, если он был анонимным.
    /// </summary>
    /// <returns>Объект <see cref="Task"/> состоняния операции.</returns>
    public async Task RestoreLogin()
    {
        // Only a saved session that belongs to a signed-in user is restored on the server. With no
        // session or an anonymous one, nothing is sent and the following call runs under whatever
        // session the client already has.
        if (currentSession != null && !currentSession.User.IsAnonimous)
        {
            // The server returns a fresh session for the saved id and user id. It replaces the
            // stored one so that later calls and the next start use it.
            var session = await Client.RestoreSessionAsync(currentSession.Session.Id, currentSession.Session.UserId);
            await SaveCurrentSession(session);
        }
    }

    /// <summary>
    /// Осуществляет чтение сессии 
    /// </summary>
    async Task LoadCurrentSession()
    {
        // The guest session is set before reading, so any early exit leaves a usable current user
        // instead of null.
        currentSession = ServiceReference.User.GuestSession;
        try
        {
            DataContractSerializer ser = new DataContractSerializer(typeof(ServiceReference.SessionInfo));
            using (FileStream fs = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationFolder, "session.bin"), FileMode.Open, FileAccess.Read))
            {
                var session = ser.ReadObject(fs) as ServiceReference.SessionInfo;
                currentSession = session;
            }
        }
        catch
        {
            // A missing, unreadable or incompatible session file is not an error. The app simply
            // starts as a guest.
            currentSession = ServiceReference.User.GuestSession;
        }
    }

    async Task SaveCurrentSession(ServiceReference.SessionInfo session)
    {
        // The in-memory session is updated before the file is written. If the write fails, the
        // current user still changes for this run, but the next start loads the older file.
        currentSession = session;
        try
        {
            DataContractSerializer ser = new DataContractSerializer(typeof(ServiceReference.SessionInfo));
            // The folder is created first because FileStream does not create missing directories.
            string sessionFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationFolder);
            if (!Directory.Exists(sessionFolder))
                Directory.CreateDirectory(sessionFolder);
            // FileMode.Create truncates an existing file, so the file holds only the latest
            // session.
            using (FileStream fs = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ApplicationFolder, "session.bin"), FileMode.Create, FileAccess.Write))
            {
                ser.WriteObject(fs, session);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Получает список пользователей подписки.
    /// </summary>
    /// <param name="productName">Имя продукта</param>
    public async Task<IList<IUserInfo>> GetSubscriptionUsers(string productName)
    {
        await RestoreLogin();
        // The server result is copied into a new list, which the caller can change freely.
        return new List<IUserInfo>(await Client.GetSubscriptionUsersAsync(productName));
    }

    /// <summary>
    /// Включает пользователя в подписку
    /// </summary>
    public async Task<IUserInfo> IncluleUserToSubscription(string productName, string userLogin)
    {
        return await Client.IncluleUserToSubscriptionAsync(productName, userLogin);
    }

    /// <summary>
    /// Исключает пользователя из подписки
    /// </summary>
    public async Task ExcludeUserFromSubscription(string productName, int userId)
    {
        await Client.ExcludeUserFromSubscriptionAsync(productName, userId);
    }
}
