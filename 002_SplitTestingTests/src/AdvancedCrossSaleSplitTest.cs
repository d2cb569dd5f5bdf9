/*
 * Declares the AdvancedCrossSale split test with two groups, Enabled and Disabled, each a single
 * shared instance, so TestGroups holds the very objects in Groups. SplitTests.Add calls Init with
 * the assigned group, and CurrentGroup stays null until then.
 */
using System.Collections.Generic;

namespace SplitTesting.Tests
{
    public class AdvancedCrossSaleSplitTest : ISplitTest
    {
        public void Init(SplitTestGroup currentGroup)
        {
            CurrentGroup = currentGroup;
        }

        public SplitTestGroup CurrentGroup { get; private set; }

        public string Identifier { get; } = "AdvancedCrossSale";
        public string StorageKey { get; } = "advancedCrossSale";
        public string PaymentParametersIdentifier { get; } = "AdvancedCrossSale";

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
