using Xunit;

// The stand-in's model store, work plane and registry are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
