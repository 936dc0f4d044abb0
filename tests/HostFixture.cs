using ExampleHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenvato.Smartpoint.Tests
{
    /// <summary>
    /// Starts the example host once: the parts are loaded and joined as the host joins them.
    /// </summary>
    public class HostFixture
    {
        public HostFixture() => ExampleHost.ExampleHost.Start();
    }

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
