// Stand-in for the host's environment settings (SmartpointPro.Environment): the service endpoints
// by name, which the host sets.
using System.Collections.Generic;

namespace SmartpointPro.Environment
{
    public class EnvironmentHelper
    {
        public static EnvironmentHelper Instance { get; } = new EnvironmentHelper();

        public IDictionary<string, string> Endpoints { get; } = new Dictionary<string, string>();
    }
}
