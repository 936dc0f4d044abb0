// Stand-in for the host's shared Autofac containers: real builders and containers.
using Autofac;

namespace Fenvato.SmartpointPro.Container
{
    public static class PnrAssistContainer
    {
        public static ContainerBuilder Builder { get; } = new ContainerBuilder();

        public static bool IsInitialized => Instance != null;

        public static IContainer Instance { get; private set; }

        public static void Initialize() => Instance = Builder.Build();
    }
}

namespace Fenvato.Smartpoint.Container
{
    public static class SmartpointContainer
    {
        public static ContainerBuilder Builder { get; } = new ContainerBuilder();

        public static IContainer Instance { get; private set; }

        public static void Initialize() => Instance = Builder.Build();
    }
}
