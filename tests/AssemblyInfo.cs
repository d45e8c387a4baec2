using Xunit;

// The programs keep their state in static classes (SystemManager, Logger) and fixed ports: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
