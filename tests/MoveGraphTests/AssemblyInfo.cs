// The tests show forms (Application.OpenForms is shared) and write to the registry, which
// Mono keeps in files: they run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
