/*
 * Contract for a split test: SplitTests.Add passes the assigned group to Init, and CurrentGroup
 * then reports it.
 */
using System.Collections.Generic;

namespace SplitTesting
{
    public interface ISplitTest
    {
        void Init(SplitTestGroup currentGroup);

        SplitTestGroup CurrentGroup { get; }

        string Identifier { get; }
        string StorageKey { get; }
        string PaymentParametersIdentifier { get; }

        IEnumerable<SplitTestGroup> TestGroups { get; }
    }
}
