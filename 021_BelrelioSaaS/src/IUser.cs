/*
 * Account contract: IsAnonimous marks guests, GetLicenses feeds license checks, and Sign alone is
 * settable.
 */
using System.Collections.Generic;

namespace Belrelio.SaaS
{
    public interface IUser
    {
        int Id { get; }
        string DisplayName { get; }
        string EMail { get; }
        bool IsAnonimous { get; }
        bool IsAdmin { get; }
        string Sign { get; set; }
        IEnumerable<ILicense> GetLicenses();
    }
}
