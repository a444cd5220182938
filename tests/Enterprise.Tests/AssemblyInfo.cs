using Xunit;

// Some tests change process-wide state (standard input, BRG_INI_FOLDER, cached settings), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
