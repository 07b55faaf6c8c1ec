// The engine stand-in is process-global (objects, time, PlayerPrefs), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
