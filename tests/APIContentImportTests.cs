/*
 * Drives the booking-import plug-in command through the host that the shared "host" collection
 * fixture starts, and checks what comes out. Tests either send the command with a parameter
 * dictionary from LineParameters, changed for each case, or reach non-public steps of the resolved
 * import service by reflection through Call. Several tests record the host output line count first
 * and look only at lines written after it, so only the call under test is judged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.APIContentImport.Interfaces;
using Fenvato.Smartpoint.Plugins.APIContentImport.Properties;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Request.Booking;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.Models.Response;
using Fenvato.TravelData.ContentBroker.Factory;
using Xunit;
using RailLineKeys = Fenvato.Smartpoint.PNRViewer.Module.ContentBroker.Properties.NonLocalizableResources;

namespace Fenvato.Smartpoint.Tests
{
    /// <summary>
    /// Host output and configuration are shared across this collection, so these tests depend on
    /// running in it, one at a time.
    /// </summary>
    [Collection("host")]
    public class APIContentImportTests
    {
        private const string Command = "APICONTENTIMPORT_BOOKING";

        /// <summary>
        /// The keys and values part 002's rail line sends.
        /// </summary>
        private static Dictionary<string, object> LineParameters() => new Dictionary<string, object>
        {
            { "providerCode", "RCS" },
            { "vendorCode", "2C" },
            { "vendorName", "SNCF" },
            { "vendorLocator", "ABC12345" },
        };

        /// <summary>
        /// A step of the import service as the plug-in resolved it; its public methods need WPF here.
        /// </summary>
        private static object Call(string step, params object[] arguments)
        {
            // The service is resolved again on every call. GetMethod with NonPublic | Instance
            // finds only non-public instance methods, so a step name that does not match returns
            // null and Invoke then throws NullReferenceException. Exceptions raised inside the
            // step arrive wrapped in TargetInvocationException.
            IImportBookingService service = PnrAssistContainer.Instance.Resolve<IImportBookingService>();
            return service.GetType().GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, arguments);
        }

        [Fact]
        public void ImportEntryIsLeftToTheHostWhileRailContentIsNotAuthorized()
        {
            // In this host the plug-in must leave the #IMPORT entry unhandled and unchanged, so
            // the host sends it exactly as typed.
            TerminalEventArgs entry = CoreHelper.Instance.TerminalCommunication.PreSend("#IMPORT");

            Assert.False(entry.Handled);
            Assert.Equal("#IMPORT", entry.TerminalEntry);
        }

        [Theory]
        [InlineData("vendorLocator", null)]
        [InlineData("vendorName", "")]
        [InlineData("vendorCode", 2)]
        public void ACallWithoutItsFourStringKeysImportsNothing(string key, object value)
        {
            // Each case removes one key, then puts it back with a bad value only when value is
            // non-null. vendorLocator ends up absent, vendorName ends up as an empty string, and
            // vendorCode ends up as the integer 2 rather than a string. All three must import
            // nothing.
            Dictionary<string, object> parameters = LineParameters();
            parameters.Remove(key);
            if (value != null)
            {
                parameters[key] = value;
            }

            Assert.Empty(CoreHelper.Instance.InvokePluginCommand(Command, parameters));
        }

        [Theory]
        [InlineData("TRUE", true)]
        [InlineData("no", false)]
        public void ShowDialogWinsOverTheKeys(string showDialog, bool dialog)
        {
            Dictionary<string, object> parameters = LineParameters();
            parameters["SHOW_DIALOG"] = showDialog;
            // Lines before this count belong to earlier calls.
            int shown = HostOutput.Lines.Count;

            // Both branches stop at WPF here: the dialog's view, or the resolved import service's
            // message box (an unresolved service would fail otherwise).
            Assert.IsType<TypeLoadException>(Record.Exception(() => CoreHelper.Instance.InvokePluginCommand(Command, parameters)));
            // Only the dialog path writes "toggle: closed". The "TRUE" case expects that line and
            // the "no" case does not.
            Assert.Equal(dialog, HostOutput.Lines.Skip(shown).Contains("toggle: closed"));
        }

        [Fact]
        public void TheImportRunsUpToTheLicenceRefusal()
        {
            // The arguments are provider, vendor code, vendor name, vendor locator and an empty
            // list. The content broker refuses for lack of a licence key, which yields status "KO"
            // with NoLicenceKey as the only error.
            var response = (BaseResponse)Call("CallImportBookingService", "RCS", "2C", "SNCF", "ABC12345", new List<string>());

            Assert.Equal("KO", response.Status);
            Assert.Equal(new[] { ContentBrokerFactoryBase.NoLicenceKey }, response.Errors);
        }

        [Theory]
        [InlineData("ns", "BN")]
        [InlineData("2C", "2C")]
        public void TheRequestSendsNsAndBsAsBn(string vendorCode, string sent)
        {
            // Lowercase "ns" is sent as "BN", while "2C" passes through unchanged. The provider
            // becomes the supplier code and the locator becomes the single confirmation number.
            var request = (RequestBookingDomainModel)Call("GetImportBookingRequest", "RCS", vendorCode, "SNCF", "ABC12345");

            var vendor = request.Providers.Single().Vendors.Single();
            Assert.Equal(sent, vendor.VendorCode);
            Assert.Equal("RCS", vendor.SupplierCode);
            Assert.Equal(new[] { "ABC12345" }, request.ConfirmationNumber);
        }

        [Theory]
        [InlineData("KO", null, "failed", "ERROR")]
        [InlineData("OK", "Seat not confirmed", "warned", "WARNING")]
        [InlineData("OK", null, "done", null)]
        public void TheOutcomeTakesTheCallersTextAndReachesTheNotifier(string status, string warning, string outcome, string notifierType)
        {
            // Under the keys part 002's rail line sends them.
            var messages = new Dictionary<string, string>
            {
                { RailLineKeys.MESSAGEKEY_PROGRESS, "busy" },
                { RailLineKeys.MESSAGEKEY_SUCCESSFUL, "done" },
                { RailLineKeys.MESSAGEKEY_UNSUCCESSFUL, "failed" },
                { RailLineKeys.MESSAGEKEY_WITHWARNINGS, "warned" },
            };
            // Errors holds "refused" in every case, so the outcome is chosen by Status and
            // Warnings alone. KO gives the unsuccessful text, OK with a warning gives the
            // with-warnings text, and OK without one gives the successful text.
            var response = new BaseResponse { Status = status, Errors = { "refused" } };
            if (warning != null)
            {
                response.Warnings.Add(warning);
            }

            int shown = HostOutput.Lines.Count;

            Assert.Equal(outcome, Call("GetResponseMessage", response, "2C", "SNCF", "ABC12345", messages));
            // Notifier lines read "notifier: NOTIFIER_IMPORTBOOKING <type> ...", so field 2 of the
            // split is the type. A clean success posts nothing, a failure posts ERROR and a
            // warning posts WARNING.
            Assert.Equal(notifierType == null ? new string[0] : new[] { notifierType },
                HostOutput.Lines.Skip(shown).Where(line => line.StartsWith("notifier: NOTIFIER_IMPORTBOOKING ")).Select(line => line.Split(' ')[2]));
        }

        [Fact]
        public void CallersTextsWithoutAllFourKeysGiveWayToTheDefaults()
        {
            var messages = new Dictionary<string, string> { { "IMPORTBOOKING_PROGRESS", "busy" }, { "IMPORTBOOKING_UNSUCCESSFUL", "failed" } };

            // Only two of the four message keys are given, so the caller's texts are ignored and
            // the plug-in's own resource text comes back for KO instead of "failed".
            Assert.Equal(Resources.IMPORTBOOKING_UNSUCCESSFUL, Call("GetResponseMessage", new BaseResponse { Status = "KO" }, "2C", "SNCF", "ABC12345", messages));
        }
    }
}
