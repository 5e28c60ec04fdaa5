/*
 * Fetches installer metadata and setup files over HTTP, with a new client disposed after each
 * call. Download streams the response body into the caller's stream in chunks. It reports progress
 * after each write and stops between chunks when cancelled.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Fennedor.Desktop.Installer
{
    public class InstallerHttpClient
    {
        /// <summary>
        /// Receives the Content-Length, or -1 when the server sends none, plus the running byte
        /// count, so handlers must cope with an unknown total.
        /// </summary>
        public delegate void ProgressDelegate(long totalBytes, long bytesRead);

        static HttpClient GetHttpClient()
        {
            return new HttpClient();
        }

        /// <summary>
        /// Deserializes the JSON body into InstallerInfo; a non-success status makes
        /// GetFromJsonAsync throw.
        /// </summary>
        public static async Task<InstallerInfo> GetInstallerInfo(string url)
        {
            using (var client = GetHttpClient())
            {
                return await client.GetFromJsonAsync<InstallerInfo>(url);
            }
        }

        public static async Task Download(string url, Stream targetStream, ProgressDelegate progressDelegate, CancellationToken cancellationToken)
        {
            // ResponseHeadersRead returns as soon as the headers arrive, so the body is read piece
            // by piece instead of being buffered whole in memory.
            using (var client = GetHttpClient())
            using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
            {
                long total = response.Content.Headers.ContentLength ?? -1L;
                if (!response.IsSuccessStatusCode)
                {
                    // Produces messages such as "404 Not Found".
                    throw new HttpRequestException(string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase));
                }

                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    long totalRead = 0L;
                    // Each read fills at most this 1 MiB buffer; a read returning 0 ends the loop.
                    byte[] buffer = new byte[1024 * 1024];

                    // Read the first chunk
                    int bytesReaded = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

                    while (bytesReaded > 0)
                    {
                        // Checked here as well as in ReadAsync, so a cancel that arrives during a
                        // read stops the download before that chunk is written.
                        cancellationToken.ThrowIfCancellationRequested();

                        await targetStream.WriteAsync(buffer, 0, bytesReaded);

                        totalRead += bytesReaded;

                        // Called once per chunk. For example, a 3 MiB body read in three full
                        // reads reports 1048576, 2097152 and 3145728 against the same total.
                        progressDelegate(total, totalRead);

                        // Read the next chunk
                        bytesReaded = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                    }
                }
            }
        }
    }
}
