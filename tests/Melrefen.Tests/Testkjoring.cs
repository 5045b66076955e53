using Xunit;

// The window tests show forms on threads of their own and find them through Application.OpenForms,
// which every thread shares; so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
