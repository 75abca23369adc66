using Xunit;

// Windows, the frame clock and the key flags are shared state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
