using Xunit;

// The engine stand-in keeps one static world (scenes, objects, frame loop): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
