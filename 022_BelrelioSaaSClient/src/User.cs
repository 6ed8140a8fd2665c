/*
 * Describes a user, including admin flag and licenses, and provides one shared guest SessionInfo
 * for when nobody is logged in. UserService falls back to this guest before login and after
 * logout.
 */
using System;
using System.Collections.Generic;
using Belrelio.SaaS;

namespace ServiceReference
{
    public class User: IUser, IUserInfo
    {
        public int Id { get; set; }
        public string EMail { get; set; }
        public bool IsAdmin { get; set; }
        public string DisplayName { get; set; }
        public string Sign { get; set; }
        public License[] Licenses { get; set; }

        /// <summary>
        /// Any non-positive id counts as anonymous, which covers the guest's -1.
        /// </summary>
        public bool IsAnonimous => Id <= 0;

        public IEnumerable<ILicense> GetLicenses()
        {
            return Licenses;
        }

        /// <summary>
        /// Built once per process, so every guest fallback shares this user and session Guid.
        /// </summary>
        private static SessionInfo guestSession = new SessionInfo
        {
            User = new User
            {
                Id = -1,
                EMail = "Guest",
                DisplayName = "Guest",
                IsAdmin = false,
                Sign = "",                
            },
            Session = new Session
            {
                Id = Guid.NewGuid(),
                UserId = -1
            }
        };

        public static SessionInfo GuestSession => guestSession;
    }
}
