/*
 * Downloads a file from a local ReleaseServer through InstallerHttpClient.Download and checks that
 * the bytes arrive intact and that each progress report carries the full length and a growing byte
 * count.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fennedor.Desktop.Installer;
using Xunit;

public class InstallerHttpClientTests
{
    [Fact]
    public async Task DownloadReportsTheRunningTotalAgainstTheLength()
    {
        // The body is 2,097,252 bytes, with each byte holding its index modulo 256, so chunks
        // written out of order would fail the byte comparison.
        var body = Enumerable.Range(0, 2 * 1024 * 1024 + 100).Select(i => (byte)i).ToArray();
        using (var server = new ReleaseServer().With("setup.exe", body))
        using (var target = new MemoryStream())
        {
            var reports = new List<long>();
            await InstallerHttpClient.Download(server.BaseUrl + "/setup.exe", target, (total, read) =>
            {
                Assert.Equal(body.Length, total);
                reports.Add(read);
            }, CancellationToken.None);

            Assert.Equal(body, target.ToArray());
            // OrderBy keeps equal values in order, so this equality holds only if the reported
            // counts never decrease.
            Assert.Equal(reports.OrderBy(read => read), reports);
            Assert.Equal(body.Length, reports.Last());
        }
    }
}
