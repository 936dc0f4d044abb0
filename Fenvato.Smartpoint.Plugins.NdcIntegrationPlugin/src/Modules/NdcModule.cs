/*
 * Autofac builds these objects on resolve: the helpers are registered under their own class, and
 * the wrappers only under their interfaces.
 */
using Autofac;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Common;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Interfaces;
using Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Wrappers;

namespace Fenvato.Smartpoint.Plugins.NdcIntegrationPlugin.Modules
{
    /// <summary>
    /// Registers the plug-in's helpers and wrappers. The HybridCommonModule wrappers they take are
    /// registered by the host.
    /// </summary>
    public class NdcModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<NdcHelper>();
            // SingleInstance makes every resolve from the container share one ButtonController,
            // while the other registrations give a new instance each time.
            builder.RegisterType<ButtonController>().SingleInstance();
            builder.RegisterType<NdcSegmentHelper>();
            // Because of As<>, consumers must ask for IPluginHelperWrapper, since the concrete
            // wrapper class is not resolvable itself.
            builder.RegisterType<PluginHelperWrapper>().As<IPluginHelperWrapper>();
            builder.RegisterType<ConversionHelperWrapper>().As<IConversionHelperWrapper>();
            builder.RegisterType<ReferenceDataHelperWrapper>().As<IReferenceDataHelperWrapper>();
        }
    }
}
