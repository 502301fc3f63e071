/*
 * Checks that the stored sign-in tokens, their expiry and per-user add-in keys round-trip through
 * the registry wrappers, on the real HKCU app key. The constructor records which auth values
 * already exist, with their kinds, and whether the app key existed. Dispose deletes the auth
 * values and writes the recorded ones back. It then removes the random per-run user subtree, and
 * drops the whole app key if the constructor found none. xUnit builds a new instance for each
 * test, so each test takes its own snapshot and gets its own user id.
 */
using System;
using System.Collections.Generic;
using draterex.infra.constants;
using draterex.infra.services.reg;
using Microsoft.Win32;
using Xunit;

namespace draterex.tests.foundation
{
    /// <summary>
    /// The stored sign-in (tokens, expiry) and add-in keys as Connect and the add-in read them.
    /// Values already stored under the app key are put back afterwards.
    /// </summary>
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// Only these three app-key values are snapshotted and restored; the add-in test writes
        /// only under its own user subtree.
        /// </summary>
        private static readonly string[] AuthValues = { RegConsts.VALUE_TOKEN_ACCESS, RegConsts.VALUE_TOKEN_REFRESH, RegConsts.VALUE_TOKEN_EXPIRES_AT };
        private readonly Dictionary<string, (object, RegistryValueKind)> saved = new Dictionary<string, (object, RegistryValueKind)>();
        /// <summary>
        /// A fresh name for each instance, so its add-in keys start out absent, which gives the
        /// nulls and defaults asserted below, and Dispose can delete the whole subtree.
        /// </summary>
        private readonly string userId = "tests-foundation-" + Guid.NewGuid().ToString("N");
        private readonly bool appKeyExisted;

        public RegistryTests()
        {
            // Checked with OpenSubKey before the CreateSubKey on the next line, because
            // CreateSubKey makes the key exist and would hide whether it was there before.
            using (var key = Registry.CurrentUser.OpenSubKey(ConstReg.KEY_APP)) appKeyExisted = key != null;
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
                foreach (var name in AuthValues)
                    if (key.GetValue(name) != null) saved[name] = (key.GetValue(name), key.GetValueKind(name));
        }

        public void Dispose()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                foreach (var name in AuthValues)
                {
                    // Deleted first, so a value that did not exist before the test is gone
                    // afterwards; false keeps a value that was never written from throwing.
                    key.DeleteValue(name, false);
                    if (saved.TryGetValue(name, out var v)) key.SetValue(name, v.Item1, v.Item2);
                }
                key.DeleteSubKeyTree(userId, false);
            }
            // Only when the constructor found no app key, so the key and everything under it came
            // from these tests.
            if (!appKeyExisted) Registry.CurrentUser.DeleteSubKeyTree(ConstReg.KEY_APP, false);
        }

        [Fact]
        public void AuthTokensAndExpiryRoundTrip()
        {
            // Expects DateTime.MinValue as the expiry before this test writes one.
            Assert.Equal(DateTime.MinValue, RegLanderaAuth.TokenExpiresAt);

            // One hour ahead in UTC, so IsTokenExpiringSoon below must be false; the stored form
            // must keep the exact value and the Utc kind for the checks that follow.
            var expires = DateTime.UtcNow.AddSeconds(3600);
            RegLanderaAuth.Token = "access-1";
            RegLanderaAuth.TokenRefresh = "refresh-1";
            RegLanderaAuth.TokenExpiresAt = expires;

            Assert.Equal("access-1", RegLanderaAuth.Token);
            Assert.Equal("refresh-1", RegLanderaAuth.TokenRefresh);
            Assert.Equal(expires, RegLanderaAuth.TokenExpiresAt);
            Assert.Equal(DateTimeKind.Utc, RegLanderaAuth.TokenExpiresAt.Kind);
            Assert.False(draterex.infra.services.api.TokenManager.IsTokenExpiringSoon());
        }

        [Fact]
        public void AddinKeysAndValuesUnderUser()
        {
            // The new user has no keys yet: opening gives null, a string read gives the caller's
            // default, and an int read without a default gives -1.
            Assert.Null(RegLandera.OpenKeyAddinsFromHive(userId, EnumHost.Excel));
            Assert.Equal("none", RegLandera.GetValueString("Path", userId, "none"));
            Assert.Equal(-1, RegLandera.GetValueInt("StatusLoad", userId));

            // Both values go to the key GetKeyAddin builds for add-in "a" under this user's Excel
            // add-ins, which the next block then finds.
            RegLandera.SetValue(@"C:\addins\a.dll", "Path", RegLandera.GetKeyAddin(userId, EnumHost.Excel, "a"));
            RegLandera.SetValue(3, "StatusLoad", RegLandera.GetKeyAddin(userId, EnumHost.Excel, "a"));

            // The hive's add-ins key now lists exactly the one add-in written.
            using (var key = RegLandera.OpenKeyAddinsFromHive(userId, EnumHost.Excel))
                Assert.Equal(new[] { "a" }, key.GetSubKeyNames());
            Assert.Equal(@"C:\addins\a.dll", RegLandera.GetValueString("Path", RegLandera.GetKeyAddin(userId, EnumHost.Excel, "a")));
            Assert.Equal(3, RegLandera.GetValueInt("StatusLoad", RegLandera.GetKeyAddin(userId, EnumHost.Excel, "a")));
        }
    }
}
