namespace Toggling.Experiments
{
    /// <summary>
    /// The variants data of one remote experiment.
    /// </summary>
    public interface IExperimentVariantsData
    {
    }
}
