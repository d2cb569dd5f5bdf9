namespace Common.Tools
{
    /// <summary>
    /// Exports a flow as a graph in the DOT language.
    /// </summary>
    public interface IDotGraphExportable
    {
        string ExportToDotGraph();
    }
}
