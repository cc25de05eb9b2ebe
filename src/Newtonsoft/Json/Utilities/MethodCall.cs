/*
 * Declares a delegate that calls a method on a target with variable arguments.
 */
namespace Newtonsoft.Json.Utilities
{
    internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}
