namespace Toggling.Experiments
{
    /// <summary>
    /// One distribution entry of a remote experiment, carrying its variants data.
    /// </summary>
    public interface IExperimentDistributionData<T>
        where T : IExperimentVariantsData
    {
    }
}
