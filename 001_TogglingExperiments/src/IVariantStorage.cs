/*
 * Contract for saving, loading and checking string values held under string keys.
 */
namespace Toggling.Experiments
{
    public interface IVariantStorage
    {
        void Save(string key, string value);
        string Load(string key);
        bool ValueExists(string key);
    }
}
