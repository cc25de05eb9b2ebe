/*
 * Finds the name and version of the application hosting the SDK. It uses the entry assembly when
 * the runtime reports one. Otherwise it takes the stack-frame assembly just outside the outermost
 * frame of this assembly, and returns fixed fallbacks when there is none.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace PaddleSDK.Util
{
    internal class AssemblyHelper
    {
        internal static string GetEntryAssemblyName()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly != null)
            {
                return entryAssembly.GetName().Name;
            }

            // Frames run from this method outward, so index 0 is the current frame and higher
            // indexes are its callers.
            var assemblies = new StackTrace().GetFrames().Select(f => f.GetMethod().Module.Assembly.GetName());
            var index = GetAssembly(assemblies);

            if (index > 0)
            {
                return assemblies.ElementAt(index).Name;
            }
            return "Unknown";
        }

        internal static Version GetEntryAssemblyVersion()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly != null)
            {
                return entryAssembly.GetName().Version;
            }

            var assemblies = new StackTrace().GetFrames().Select(f => f.GetMethod().Module.Assembly.GetName());
            var index = GetAssembly(assemblies);

            if (index > 0)
            {
                return assemblies.ElementAt(index).Version;
            }
            return new Version("1.0.0.0");
        }

        private static int GetAssembly(System.Collections.Generic.IEnumerable<AssemblyName> frames)
        {
            // The scan goes from the outermost frame inward, stops at the first frame whose
            // assembly name matches this one, and points one frame further out; e.g. with 5 frames
            // and a match at 3, the result is 4.
            var index = -1;

            // Suppose the SDK is loaded by another child process, we need to find the final one
            for (var y = frames.Count() - 1; y > 0; y--)
            {
                if (frames.ElementAt(y).Name.Equals(Assembly.GetExecutingAssembly().GetName().Name))
                {
                    index = y + 1;
                    break;
                }
            }

            // When the outermost frame is the SDK's own, no caller stands beyond it.
            return index < frames.Count() ? index : -1;
        }
    }
}
