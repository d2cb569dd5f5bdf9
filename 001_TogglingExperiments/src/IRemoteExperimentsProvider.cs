/*
 * Contract for fetching distribution data for named experiments, typed by their variants data.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public interface IRemoteExperimentsProvider<T>
        where T : IExperimentVariantsData
    {
        IList<IExperimentDistributionData<T>> GetDistributions(params string[] experimentNames);
    }
}
