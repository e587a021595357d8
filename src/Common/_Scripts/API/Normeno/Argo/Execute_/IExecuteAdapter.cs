/*
 * Defines an adapter that calls a named method with a JSON payload, which defaults to an empty
 * object. Events report either the response or the exception, each tagged with a sender string.
 */
using System;

namespace Normeno.SDK.Argo.Execute
{
    public delegate void ResponseSuccess(string sender, string response);
    public delegate void ResponseFailure(string sender, Exception exception);

    public interface IExecuteAdapter
    {
        event ResponseSuccess OnResponseSuccess;
        event ResponseFailure OnResponseFailure;

        void call(string method, string payloadJson = "{}");
    }
}
