/*
 * Covers the static SplitTests registry, the analytics tag of each MegaPackPurchaseFormSource and
 * that the experiment contract interfaces can be implemented together. SplitTests is static, so a
 * group added in one test stays visible to later tests in the process. The not-added check
 * therefore relies on no test here adding LifetimePaymentAfterWeekSplitTest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monetization.Wizards;
using SplitTesting;
using SplitTesting.Tests;
using Toggling.Experiments;
using Xunit;

namespace Monetization.Tests
{
    public class SplitTestsTests
    {
        [Fact]
        public void AddedSplitTestGivesItsGroup()
        {
            var splitTest = new RemoveLogoDuringConversionSplitTest();
            // Adding a test sets the same group instance in two places, the registry lookup and
            // the split test's own CurrentGroup, as the Assert.Same checks show.
            SplitTests.Add(splitTest, RemoveLogoDuringConversionSplitTest.Groups.Disabled);

            Assert.True(SplitTests.WasAdded<RemoveLogoDuringConversionSplitTest>());
            Assert.Same(RemoveLogoDuringConversionSplitTest.Groups.Disabled, SplitTests.GetSplitTestGroupFor<RemoveLogoDuringConversionSplitTest>());
            Assert.Same(RemoveLogoDuringConversionSplitTest.Groups.Disabled, splitTest.CurrentGroup);
            // TestGroups lists Enabled before Disabled.
            Assert.Equal(new[] { "Enabled", "Disabled" }, splitTest.TestGroups.Select(g => g.Name));
        }

        [Fact]
        public void SplitTestThatWasNotAddedHasNoGroup()
        {
            // A split test that was never added gives false and null rather than throwing.
            Assert.False(SplitTests.WasAdded<LifetimePaymentAfterWeekSplitTest>());
            Assert.Null(SplitTests.GetSplitTestGroupFor<LifetimePaymentAfterWeekSplitTest>());
        }

        /// <summary>
        /// Each row pairs an enum member with its expected tag, and the theory runs once per row.
        /// </summary>
        public static IEnumerable<object[]> Sources() => new[]
        {
            new object[] { MegaPackPurchaseFormSource.FromMenu, "help_menu" }, new object[] { MegaPackPurchaseFormSource.FromAds, "main_window" },
            new object[] { MegaPackPurchaseFormSource.FromMainWindowButton, "new_megapack_button" }, new object[] { MegaPackPurchaseFormSource.FromWizard, "wizard" },
            new object[] { MegaPackPurchaseFormSource.FromCustomWatermark, "custom_watermark" }, new object[] { MegaPackPurchaseFormSource.FromBanner, "banner" },
            new object[] { MegaPackPurchaseFormSource.FromFormatProperties, "format_properties_window" }, new object[] { MegaPackPurchaseFormSource.FromNotificationPopup, "notification_popup" },
            new object[] { MegaPackPurchaseFormSource.FromTrayOffer, "tray_offer" }, new object[] { MegaPackPurchaseFormSource.FromExit, "exit" },
            new object[] { MegaPackPurchaseFormSource.FromConversion, "conversion" }, new object[] { MegaPackPurchaseFormSource.FromPasteUrl, "paste_url" },
            new object[] { MegaPackPurchaseFormSource.FromMp3Offerwall, "mp3_offerwall" }, new object[] { MegaPackPurchaseFormSource.FromEditor, "editor" },
            new object[] { MegaPackPurchaseFormSource.FromAddSubtitles, "add_subtitles" }
        };

        [Theory]
        [MemberData(nameof(Sources))]
        public void EverySourceHasItsAnalyticsTag(MegaPackPurchaseFormSource source, string tag)
        {
            Assert.Equal(tag, source.ToAnalyticsString());
        }

        [Fact]
        public void SourceOutsideTheEnumThrows()
        {
            // Comparing counts makes a new enum member without a row fail here. The check covers
            // only the count, not whether every member appears once.
            Assert.Equal(Enum.GetValues(typeof(MegaPackPurchaseFormSource)).Length, Sources().Count());
            // A cast value outside the enum, 99, makes ToAnalyticsString throw
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((MegaPackPurchaseFormSource)99).ToAnalyticsString());
        }

        /// <summary>
        /// Empty implementations are enough, since the interfaces below only need to compose
        /// generically.
        /// </summary>
        private class Variants : IExperimentVariantsData
        {
        }

        private class Distribution : IExperimentDistributionData<Variants>
        {
        }

        private class RemoteExperiments : IRemoteExperimentsProvider<Variants>
        {
            public IList<IExperimentDistributionData<Variants>> GetDistributions(params string[] experimentNames)
            {
                // One new Distribution per requested name, so the list length equals the number of
                // names.
                return experimentNames.Select(n => (IExperimentDistributionData<Variants>)new Distribution()).ToList();
            }
        }

        [Fact]
        public void ExperimentContractsFitTogether()
        {
            IRemoteExperimentsProvider<Variants> provider = new RemoteExperiments();

            Assert.Equal(2, provider.GetDistributions("a", "b").Count);
        }
    }
}
