// Stand-in for the Facebook SDK's results: the interfaces that callbacks receive, and the one result
// class that the stand-in hands them.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }

        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    internal class FacebookResult : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string Error { get; set; }

        public IDictionary<string, object> ResultDictionary { get; set; }

        public string RawResult { get; set; }

        public bool Cancelled { get; set; }

        public AccessToken AccessToken { get; set; }

        /// <summary>
        /// In this stub, ResultList, Texture, RequestID and PostId always give null; the SDK fills
        /// them from a successful answer.
        /// </summary>
        public IList<object> ResultList { get { return null; } }

        public Texture2D Texture { get { return null; } }

        public string RequestID { get { return null; } }

        public string PostId { get { return null; } }
    }
}
