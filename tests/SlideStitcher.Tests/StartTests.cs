/*
 * Checks the trial period kept in the registry. The first start writes an end and a matching
 * duplicate, and shows a Trial Version box. The trial holds only while both copies agree on an end
 * at most 21 days ahead. VerifyKey refuses keys of the wrong shape.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Ui.Clean();
        }

        [Fact]
        public void FirstStartWritesTrialAndShowsDaysLeft()
        {
            var captions = new List<string>();
            using (var window = Ui.Start(captions))
            {
                var end = Registry.GetLong(Registry.RootKey.CurrentUser, Constants.RegInfo.ExpirationDateRegistryValueName);
                Assert.NotEqual(0L, end);
                Assert.Equal(end, Registry.GetLongDup(Constants.RegInfo.ExpirationDateDupRegistryValueName));
                Assert.True(Utility.IsWithinTrialPeriod(false));
                Assert.Equal(new[] { "Trial Version" }, captions);
                Assert.Equal("Slide Stitcher", window.Text);
            }
        }

        [Fact]
        public void TrialIsInForceOnlyWhileBothCopiesAgreeOnAnEndWithin21Days()
        {
            Registry.Initialize();
            var now = DateTime.UtcNow;
            // Each end has its seconds set to 1. For example, 10:15:42 becomes 10:15:01 on the day
            // that many days ahead. The unmarked end below has seconds of 2 and is refused.
            Func<double, long> end = days => now.AddDays(days).AddSeconds(1 - now.Second).ToFileTimeUtc();
            Func<long, long, bool> inForce = (trialInfo, ti) =>
            {
                Registry.SetLong(Registry.RootKey.CurrentUser, Constants.RegInfo.ExpirationDateRegistryValueName, trialInfo);
                Registry.SetLongDup(Constants.RegInfo.ExpirationDateDupRegistryValueName, ti);
                return Utility.IsWithinTrialPeriod(false);
            };

            Assert.True(inForce(end(10), end(10)));
            // Ends ten and eleven days ahead differ, so the two copies disagree and the trial is
            // not in force.
            Assert.False(inForce(end(10), end(11)));
            Assert.False(inForce(end(-1), end(-1)));
            Assert.False(inForce(end(22), end(22)));
            var unmarked = now.AddDays(10).AddSeconds(2 - now.Second).ToFileTimeUtc();
            Assert.False(inForce(unmarked, unmarked));
            Registry.Close();
        }

        [Fact]
        public void VerifyKeyRefusesMalformedAndWrongKeys()
        {
            Assert.False(Utility.VerifyKey("ABCDEF"));
            Assert.False(Utility.VerifyKey("AB-CD-EF"));
            Assert.False(Utility.VerifyKey("ABCDEF-00000000"));
        }
    }
}
