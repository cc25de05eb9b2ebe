/*
 * Checks how the API layer turns raw reply text into an ApiResponse, and how an asynchronous form
 * request reaches a server and comes back. The first test feeds literal JSON straight into
 * ProcessApiResponse and ProcessCheckoutApiResponse, with no network involved. The second posts
 * through the IPaddleApi from ServiceLocator, first to a LocalServer and then to a port with no
 * listener. Request turns the callback-based MakeApiRequestAsync into a blocking call so the
 * assertions can run on the test thread.
 */
using PaddleSDK.Api;
using PaddleSDK.Util.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using Xunit;

namespace PaddleSDK.Tests
{
    public class ApiTests
    {
        [Fact]
        public void ResponsesAreReadIntoSuccessRefusalOrException()
        {
            PaddleApi api = new PaddleApi();
            ApiResponse<Dictionary<string, string>> handed = null;

            ApiResponse<Dictionary<string, string>> success = api.ProcessApiResponse<Dictionary<string, string>>(
                "{\"success\":true,\"response\":{\"activation_id\":\"a1\"}}", r => handed = r);
            // ProcessApiResponse returns the parsed response and also passes that same object to
            // the callback. The later calls pass null as the callback, and they are expected to
            // work without one.
            Assert.Same(success, handed);
            Assert.Equal(ApiResult.Ok, success.Result);
            Assert.Equal("a1", success.Response["activation_id"]);

            ApiResponse<Dictionary<string, string>> refusal = api.ProcessApiResponse<Dictionary<string, string>>(
                "{\"success\":false,\"error\":{\"code\":104,\"message\":\"License code has already been utilized\"}}", null);
            Assert.Equal(ApiResult.Error, refusal.Result);
            // A reply with success false becomes Error. Its numeric code is mapped to the
            // ApiErrorCode enum, and its message is copied into the response and into the api's
            // LastErrorMessage.
            Assert.Equal(ApiErrorCode.LicenseCodeUtilized, refusal.ErrorCode);
            Assert.Equal("License code has already been utilized", refusal.ErrorMessage);
            Assert.Equal(refusal.ErrorMessage, api.LastErrorMessage);

            // Text that is not JSON does not throw out of the call; it is reported as an Exception
            // result.
            Assert.Equal(ApiResult.Exception, api.ProcessApiResponse<Dictionary<string, string>>("<html>", null).Result);

            // A checkout reply has no success/response envelope, so the whole object is read as
            // the response and its top-level keys are found directly.
            ApiResponse<Dictionary<string, string>> checkout = api.ProcessCheckoutApiResponse<Dictionary<string, string>>("{\"state\":\"processed\"}", null);
            Assert.Equal(ApiResult.Ok, checkout.Result);
            Assert.Equal("processed", checkout.Response["state"]);
            Assert.Equal(ApiResult.Exception, api.ProcessCheckoutApiResponse<Dictionary<string, string>>("<html>", null).Result);
        }

        [Fact]
        public void RequestPostsTheFormAndHandsOnTheServersRefusalOrTheTransportError()
        {
            IPaddleApi api = ServiceLocator.Locator.GetInstance<IPaddleApi>();
            NameValueCollection form = new NameValueCollection { { "product_id", "500000" }, { "license_code", "ABC" } };

            using (LocalServer server = new LocalServer())
            {
                // A licence server's stand-in: it refuses every request.
                server.Reply = "{\"success\":false,\"error\":{\"code\":100,\"message\":\"Bad license code\"}}";
                ApiResponse<object> refused = Request(api, server.Url + "3.2/license/activate", form);
                Assert.Equal(ApiResult.Error, refused.Result);
                Assert.Equal(ApiErrorCode.BadLicense, refused.ErrorCode);
                Assert.Equal("Bad license code", refused.ErrorMessage);
                // The form goes out URL-encoded, with its pairs in the order they were added,
                // joined by ampersands.
                Assert.Equal("product_id=500000&license_code=ABC", server.Bodies[0]);
            }

            // FreePort releases the port it found, so nothing listens there. The connection
            // failure comes back through the callback as an Exception result instead of being
            // thrown.
            ApiResponse<object> failed = Request(api, "http://127.0.0.1:" + LocalServer.FreePort() + "/", form);
            Assert.Equal(ApiResult.Exception, failed.Result);
            Assert.Equal(failed.ErrorMessage, api.LastErrorMessage);
        }

        private static ApiResponse<object> Request(IPaddleApi api, string endpoint, NameValueCollection form)
        {
            ApiResponse<object> response = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                api.MakeApiRequestAsync<object>(endpoint, form, r =>
                {
                    response = r;
                    done.Set();
                });
                // The callback runs on another thread. The ten second limit makes a callback that
                // never fires fail the test instead of hanging it.
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            return response;
        }
    }
}
