using Xunit;

// MainViewModel.BasetraceRecord and Messenger.Default are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
