// Stand-in for the Sign in with Apple plugin's interfaces (AppleAuth.Interfaces) and enums
// (AppleAuth.Enums): the manager, the credentials and errors that its callbacks receive, and the login
// options.
using System;
using AppleAuth.Enums;

namespace AppleAuth.Interfaces
{
    public interface IAppleAuthManager
    {
        void LoginWithAppleId(AppleAuthLoginArgs loginArgs, Action<ICredential> successCallback, Action<IAppleError> errorCallback);

        void Update();
    }

    public interface ICredential
    {
        string User { get; }
    }

    public interface IAppleIDCredential : ICredential
    {
        byte[] AuthorizationCode { get; }

        string Email { get; }

        RealUserStatus RealUserStatus { get; }
    }

    public interface IPasswordCredential : ICredential
    {
    }

    public interface IAppleError
    {
        int Code { get; }

        string LocalizedDescription { get; }

        string LocalizedFailureReason { get; }
    }
}

namespace AppleAuth.Enums
{
    [Flags]
    public enum LoginOptions
    {
        None = 0,
        IncludeFullName = 1,
        IncludeEmail = 2
    }

    public enum RealUserStatus
    {
        Unknown,
        LikelyReal
    }
}
