/*
 * Tests of request parsing in NtripUtils and the NTRIP client classes. SplitServLinkData fills a
 * dictionary from a raw request, and GetItemInfo, GetUserPassInfo and the client getters read from
 * that dictionary.
 */
using System.Collections.Generic;
using Xunit;

namespace NtripCaster.Tests
{
    public class NtripUtilsTests
    {
        private static Dictionary<string, string> Split(string request)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            NtripUtils.SplitServLinkData(items, request);
            return items;
        }

        [Fact]
        public void RequestLineAndHeadersAreFoundWhateverTheirCase()
        {
            // Header names match in any case, and values are split on spaces. The request line is
            // kept under the key "request". Lines after the blank line are not read, so x is
            // absent.
            Dictionary<string, string> items = Split("GET /M HTTP/1.1\r\nntrip-version:  Ntrip/2.0\r\nSOURCE-AGENT: NTRIP a/1.0\r\n\r\nx: after blank");
            Assert.Equal(new[] { "GET", "/M", "HTTP/1.1" }, NtripUtils.GetItemInfo(items, "request"));
            Assert.Equal(new[] { "NTRIP", "a/1.0" }, NtripUtils.GetItemInfo(items, "Source-Agent"));
            // The version comes from the Ntrip-Version header, 2.0 here. Without that header the
            // result is 1.0.
            Assert.Equal(2.0f, NtripClient.CheckVersion("GET /M HTTP/1.1\r\nNtrip-Version: Ntrip/2.0\r\n\r\n"));
            Assert.Equal(1.0f, NtripClient.CheckVersion("GET /M HTTP/1.0\r\n\r\n"));
            Assert.Null(NtripUtils.GetItemInfo(items, "NTRIP-GGA"));
            Assert.Null(NtripUtils.GetItemInfo(items, "x"));
        }

        [Fact]
        public void BasicCredentialsGiveUserAndPassword()
        {
            Assert.Equal("u1:p:1", NtripUtils.GetUserPassInfo(Split("GET /M HTTP/1.0\r\nAuthorization: Basic dTE6cDox\r\n\r\n")));
            // Only the Basic scheme is read. A missing header or another scheme gives null.
            Assert.Null(NtripUtils.GetUserPassInfo(Split("GET /M HTTP/1.0\r\n\r\n")));
            Assert.Null(NtripUtils.GetUserPassInfo(Split("GET /M HTTP/1.0\r\nAuthorization: Digest abc\r\n\r\n")));
            NtripClient1_0 client = new NtripClient1_0("GET /M HTTP/1.0\r\nauthorization: basic dTE6cDox\r\n\r\n");
            Assert.Equal("u1", client.GetUserName());
            Assert.Equal("M", client.GetMountPoint());
        }
    }
}
