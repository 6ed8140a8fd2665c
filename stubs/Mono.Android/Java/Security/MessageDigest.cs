// Stand-in for Java's java.security.MessageDigest (Mono.Android's Java.Security.MessageDigest): SHA-256 digests.
// (The callers name the namespace Java.Security only.)
using System;
using System.Security.Cryptography;

namespace Java.Security
{
    public sealed class MessageDigest : Java.Lang.Object
    {
        MessageDigest()
        {
        }

        public static MessageDigest GetInstance(string algorithm)
        {
            if (algorithm != "SHA-256")
                throw new ArgumentException("No such algorithm: " + algorithm);
            return new MessageDigest();
        }

        public byte[] Digest(byte[] input)
        {
            return SHA256.HashData(input);
        }
    }
}
