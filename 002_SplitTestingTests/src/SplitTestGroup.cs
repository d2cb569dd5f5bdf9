namespace SplitTesting
{
    /// <summary>
    /// One group of a split test. Each group is a single shared instance, so groups are compared
    /// by reference.
    /// </summary>
    public class SplitTestGroup
    {
        public SplitTestGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
