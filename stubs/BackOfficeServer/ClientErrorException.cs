// Part of the back-office servers' stand-in: a request that the server refuses, with the error code
// that the SDK knows (DorberoIdConstants.ERROR_*) and a message.
using System;

namespace BackOfficeServerStandIn
{
    internal class ClientErrorException : Exception
    {
        public ClientErrorException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
