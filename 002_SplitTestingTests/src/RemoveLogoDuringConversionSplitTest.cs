/*
 * Describes a two-group split test, Enabled or Disabled, with its identifiers, and records the
 * group assigned through Init.
 */
using System.Collections.Generic;

namespace SplitTesting.Tests
{
    public class RemoveLogoDuringConversionSplitTest : ISplitTest
    {
        /// <summary>
        /// Init is the only way CurrentGroup is set, so it stays unset until Init is called.
        /// </summary>
        public void Init(SplitTestGroup currentGroup)
        {
            CurrentGroup = currentGroup;
        }

        public SplitTestGroup CurrentGroup { get; private set; }

        public string Identifier { get; } = "RemoveLogoDuringConversion";
        public string StorageKey { get; } = "removeLogoDuringConversion";
        public string PaymentParametersIdentifier { get; } = "RemoveLogoDuringConversion";

        /// <summary>
        /// Holds the objects in the Groups fields as they are when this instance is built.
        /// </summary>
        public IEnumerable<SplitTestGroup> TestGroups { get; } = new[]
        {
            Groups.Enabled,
            Groups.Disabled,
        };

        public class Groups
        {
            public static SplitTestGroup Enabled = new SplitTestGroup("Enabled");
            public static SplitTestGroup Disabled = new SplitTestGroup("Disabled");
        }
    }
}
