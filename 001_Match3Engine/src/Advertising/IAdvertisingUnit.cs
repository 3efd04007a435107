/*
 * Contract for a named ad unit with Initialize and Unitialize steps.
 */
namespace Advertising
{
    public interface IAdvertisingUnit
    {
        string Name { get; }
        bool Initialized { get; }

        void Initialize();
        void Unitialize();
    }
}
