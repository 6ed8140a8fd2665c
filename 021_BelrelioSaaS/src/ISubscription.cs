/*
 * Read-only subscription record: id, owner and admin users, and expiry date.
 */
using System;

namespace Belrelio.SaaS
{
    public interface ISubscription
    {
        int Id { get; }
        IUser Owner { get; }
        IUser Admin { get; }
        DateTime ExpirationDate { get; }
    }
}
