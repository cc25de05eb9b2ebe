/*
 * The SDK's base exception, holding only a message.
 */
using System;

namespace PaddleSDK
{
    public class PaddleException : Exception
    {
        public PaddleException(string message) : base(message)
        {
        }
    }
}
