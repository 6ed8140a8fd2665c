/*
 * Holds one product's license details; User keeps an array of these and hands them out as
 * ILicense.
 */
using System;
using Belrelio.SaaS;

namespace ServiceReference
{
    public class License: ILicense
    {
        public string LicenseType { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string Email { get; set; }
        public bool IsTrial { get; set; }
        public int UserCount { get; set; }
        public bool IsSubscriptionAdmin { get; set; }
        public string ProductName { get; set; }
    }
}
