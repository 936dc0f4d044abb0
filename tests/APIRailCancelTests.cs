/*
 * Checks the rail cancel/void plug-in command: first the parameter check that runs before any
 * refund work, then two non-public steps of the resolved refund service, reached by reflection.
 * Parameters start from LineParameters, and each refusal case removes or blanks exactly one key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autofac;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Interfaces;
using Fenvato.SmartpointPro.Container;
using Fenvato.SmartpointPro.ContentBroker.Business.Entities.RCS.Models.Response;
using Fenvato.TravelData.ContentBroker.Models;
using Xunit;

namespace Fenvato.Smartpoint.Tests
{
    [Collection("host")]
    public class APIRailCancelTests
    {
        private const string Command = "CONTENTBROKERCANCEL_CANCELVOID";

        /// <summary>
        /// The keys and values part 002's rail line sends.
        /// </summary>
        private static Dictionary<string, object> LineParameters() => new Dictionary<string, object>
        {
            { "PROVIDER", "RCH" },
            { "VENDOR", "2C" },
            { "BOOKINGREFERENCE", "RAIL42" },
            { "CONTENTTYPE", eNonHostContentType.Rail },
            { "CANCELREASON", "REFUND" },
        };

        [Fact]
        public void TheKeysPart002SendsPassTheCheck()
        {
            // The failure to load PresentationFramework shows that the parameter check was passed
            // and refund processing had begun.
            Exception refusal = Record.Exception(() => CoreHelper.Instance.InvokePluginCommand(Command, LineParameters()));

            // Past the check the registered refund service quotes the refund; its dialogs need WPF here.
            Assert.IsType<FileNotFoundException>(refusal);
            Assert.Contains("PresentationFramework", refusal.Message);
        }

        [Theory]
        [InlineData("CANCELREASON", false, null)]
        [InlineData("BOOKINGREFERENCE", true, " ")]
        [InlineData("VENDOR", true, null)]
        public void AMissingOrBlankKeyIsRefusedByName(string key, bool present, string blank)
        {
            Dictionary<string, object> parameters = LineParameters();
            // When present is false, CANCELREASON is removed entirely. Otherwise the key is set to
            // null (VENDOR) or to a single space (BOOKINGREFERENCE), so a whitespace-only value is
            // refused like an absent one.
            parameters.Remove(key);
            if (present)
            {
                parameters[key] = blank;
            }

            var refusal = Assert.Throws<ArgumentException>(() => CoreHelper.Instance.InvokePluginCommand(Command, parameters));

            // Each refused key appears after "- ". PROVIDER is still valid and must not be listed,
            // so only the faulty keys are named.
            Assert.Contains("- " + key, refusal.Message);
            Assert.DoesNotContain("PROVIDER", refusal.Message);
        }

        [Theory]
        [InlineData("4111", "Amount: 15.50 EUR, Card refunded: 4111 J SMITH")]
        [InlineData(null, "Amount: 15.50 EUR,")]
        public void TheRefundMessageShowsTheAmountAndCardInTheirPlaces(string cardNumber, string shown)
        {
            // 15.5 is expected as "15.50 EUR", so the amount is written with two decimals. The
            // "Card refunded" part, card number followed by holder name, must appear in the
            // message when CardNumber is set; with no card number the expected text ends after the
            // amount and its comma.
            var result = new CancelRefundResult { CardNumber = cardNumber, CardHolder = "J SMITH", RefundAmount = 15.5, RefundAmountCurrency = "EUR" };
            IRefundService service = PnrAssistContainer.Instance.Resolve<IRefundService>();

            // The refund's success dialog needs WPF here; its amount and card lines do not.
            object message = service.GetType().GetMethod("GetRefundQuantitiesMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { result, true });

            Assert.Contains(shown, (string)message);
        }

        [Fact]
        public void AReplyWithoutErrorListsStillGivesAResult()
        {
            IRefundService service = PnrAssistContainer.Instance.Resolve<IRefundService>();
            // Null error and warning lists must not stop parsing; Status is still copied into the
            // result.
            var reply = new CancelResponse { Status = "Succeeded", Errors = null, Warnings = null };

            var result = (CancelRefundResult)service.GetType().GetMethod("ParseRefundQuoteResponse", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { reply });

            Assert.Equal("Succeeded", result.Status);
        }
    }
}
