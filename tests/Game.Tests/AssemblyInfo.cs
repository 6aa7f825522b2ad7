using Xunit;

// The game keeps static state, as Unity games do: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
