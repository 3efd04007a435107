// The engine stand-in keeps its objects in static state, so the tests run one at a time.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
