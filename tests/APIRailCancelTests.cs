using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Plugins.APIRailCancel.Properties;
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
            Exception refusal = Record.Exception(() => CoreHelper.Instance.InvokePluginCommand(Command, LineParameters()));

            // Past the check the refund service shows its dialogs, which need WPF here.
            Assert.False(refusal is ArgumentException, refusal?.Message);
        }

        [Theory]
        [InlineData("CANCELREASON", null)]
        [InlineData("BOOKINGREFERENCE", " ")]
        public void AMissingOrBlankKeyIsRefusedByName(string key, string blank)
        {
            Dictionary<string, object> parameters = LineParameters();
            parameters.Remove(key);
            if (blank != null)
            {
                parameters[key] = blank;
            }

            var refusal = Assert.Throws<ArgumentException>(() => CoreHelper.Instance.InvokePluginCommand(Command, parameters));

            Assert.Contains("- " + key, refusal.Message);
            Assert.DoesNotContain("PROVIDER", refusal.Message);
        }

        [Fact]
        public void EachRefundSuccessMessageTakesTheArgumentsItIsGiven()
        {
            // As GetRefundQuantitiesMessage passes them: card number, holder, amount, currency,
            // or amount and currency when there is no card.
            string withCard = string.Format(Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_AND_CARD, "4111", "J SMITH", 15.5, "EUR");
            string withoutCard = string.Format(Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITH_AMOUNT_WITHOUT_CARD, 15.5, "EUR");

            Assert.Contains("Amount: 15.50 EUR, Card refunded: 4111 J SMITH", withCard);
            Assert.Contains("Amount: 15.50 EUR,", withoutCard);
            Assert.Contains("Card refunded: 4111 J SMITH", string.Format(Resources.NHC_REFUND_SUCCEEDED_RAIL_MESSAGE_WITHOUT_AMOUNT_WITH_CARD, "4111", "J SMITH", 0, null));
        }
    }
}
