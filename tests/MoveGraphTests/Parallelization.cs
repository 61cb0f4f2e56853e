using Xunit;

// The tests show forms and measure text: Mono's WinForms, libgdiplus and fontconfig crash the test
// host when test classes do that in parallel threads, so the classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
