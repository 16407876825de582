using Xunit;

// Tests share the engine's world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
