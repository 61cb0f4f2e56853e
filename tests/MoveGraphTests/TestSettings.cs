using Xunit;

// libgdiplus measures and draws text through pango, which is not safe for several threads:
// test classes that create forms and measure strings run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]
