using System;
using System.Collections.Generic;

namespace Toggling
{
    /// <summary>
    /// Switches for features that are not finished yet. Every feature is off until the program
    /// enables it.
    /// </summary>
    public static class IncompleteFeatures
    {
        private static readonly HashSet<Type> EnabledFeatures = new HashSet<Type>();

        public static void Enable<T>(bool isEnabled = true)
        {
            lock (EnabledFeatures)
            {
                if (isEnabled)
                    EnabledFeatures.Add(typeof(T));
                else
                    EnabledFeatures.Remove(typeof(T));
            }
        }

        public static bool IsEnabled<T>()
        {
            lock (EnabledFeatures)
            {
                return EnabledFeatures.Contains(typeof(T));
            }
        }
    }
}
