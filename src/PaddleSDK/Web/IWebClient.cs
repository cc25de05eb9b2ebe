/*
 * Exposes part of WebClient behind an interface: headers, a synchronous read stream, and three
 * asynchronous calls. Those calls deliver results only through their matching Completed events, so
 * handlers must be attached before the calls are made.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace PaddleSDK.Web
{
    interface IWebClient
    {
        WebHeaderCollection Headers { get; set; }
        Stream OpenRead(String url);
        void UploadStringAsync(Uri address, String data);
        void UploadValuesAsync(Uri address, String method, NameValueCollection data, Object userToken);
        void DownloadStringAsync(Uri address, Object userToken);
        event UploadValuesCompletedEventHandler UploadValuesCompleted;
        event UploadStringCompletedEventHandler UploadStringCompleted;
        event DownloadStringCompletedEventHandler DownloadStringCompleted;
    }
}
