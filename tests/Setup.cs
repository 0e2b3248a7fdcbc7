using Xunit;

// The game keeps its state in static fields, as Unity scripts do, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
