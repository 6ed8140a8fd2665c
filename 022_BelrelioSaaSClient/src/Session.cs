/*
 * Pairs a server session id with its user; UserService keeps one SessionInfo as current.
 */
using System;

namespace ServiceReference
{
    public class Session
    {
        public Guid Id { get; set; }
        
        public int UserId { get; set; }
    }

    public class SessionInfo
    {
        public Session Session { get; set; }

        public User User { get; set; }
    }
}
