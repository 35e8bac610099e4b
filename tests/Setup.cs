using Xunit;

// The stand-in engine is one process-wide player loop: tests run one at a time, each starting it anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
