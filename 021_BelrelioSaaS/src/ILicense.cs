/*
 * Read-only license data: UserModel matches ProductName against the configured products, then
 * reads IsTrial and ExpirationDate.
 */
using System;

namespace Belrelio.SaaS
{
    public interface ILicense
    {
        string LicenseType { get; }
        string Email { get; }
        DateTime ExpirationDate { get; }
        string ProductName { get; }
        int UserCount { get; }
        bool IsTrial { get; }
        bool IsSubscriptionAdmin { get; }
    }
}
