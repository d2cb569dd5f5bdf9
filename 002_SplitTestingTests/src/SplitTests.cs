using System;
using System.Collections.Generic;

namespace SplitTesting
{
    /// <summary>
    /// The split tests the program added, each initialised with the group it was given.
    /// </summary>
    public static class SplitTests
    {
        private static readonly Dictionary<Type, ISplitTest> AddedTests = new Dictionary<Type, ISplitTest>();

        public static void Add(ISplitTest splitTest, SplitTestGroup currentGroup)
        {
            splitTest.Init(currentGroup);
            lock (AddedTests)
            {
                AddedTests[splitTest.GetType()] = splitTest;
            }
        }

        public static bool WasAdded<T>() where T : ISplitTest
        {
            lock (AddedTests)
            {
                return AddedTests.ContainsKey(typeof(T));
            }
        }

        /// <summary>
        /// Returns null for a test that was not added.
        /// </summary>
        public static SplitTestGroup GetSplitTestGroupFor<T>() where T : ISplitTest
        {
            lock (AddedTests)
            {
                ISplitTest splitTest;
                return AddedTests.TryGetValue(typeof(T), out splitTest) ? splitTest.CurrentGroup : null;
            }
        }
    }
}
