/*
 * Tests Patcher against a temporary folder reached through a file: URI, using a fresh server
 * folder and install folder for each test. The tests cover a full install, pause and resume,
 * repair by MD5, and errors from a missing server or file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace RadixLauncher.Tests
{
    public class PatcherTests
    {
        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        readonly string server = NewFolder(), folder = NewFolder();
        readonly Patcher patcher;

        public PatcherTests()
        {
            Directory.CreateDirectory(Path.Combine(server, "sub dir"));
            File.WriteAllText(Path.Combine(server, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(server, "sub dir", "b.txt"), "bravo bravo");
            // The sizes 5 and 11 match the lengths of "alpha" and "bravo bravo"; the space in "sub
            // dir" makes Download escape each path segment.
            File.WriteAllText(Path.Combine(server, "manifest.txt"), "2c1743a391305fbf367df8e4f069f9f9 5 a.txt\n10fc38a2dd92651c7bc287a8f9339425 11 sub dir/b.txt\n");
            // The trailing slash is needed because Patcher appends names straight to the base URL.
            patcher = new Patcher(new Uri(server + "/").AbsoluteUri, folder);
        }

        /// <summary>
        /// Returns each file path once, in the order progress first reports it.
        /// </summary>
        List<string> Run(bool byMd5, CancellationTokenSource cancel = null)
        {
            var fetched = new List<string>();
            patcher.Download(patcher.Check(patcher.ReadManifest(), byMd5), (file, done, total) =>
            {
                if (!fetched.Contains(file)) fetched.Add(file);
                // After a.txt's 5 bytes, done reaches 5 and cancel is set. b.txt is then created
                // empty, and its first read throws before anything is written.
                if (done >= 5) cancel?.Cancel();
            }, cancel?.Token ?? CancellationToken.None);
            return fetched;
        }

        [Fact]
        public void InstallFetchesEveryFileAfterWhichNothingIsMissing()
        {
            Assert.Equal(new[] { "a.txt", "sub dir/b.txt" }, Run(false));
            Assert.Equal("bravo bravo", File.ReadAllText(Path.Combine(folder, "sub dir", "b.txt")));
            Assert.Empty(patcher.Check(patcher.ReadManifest(), true));
        }

        [Fact]
        public void ResumeAfterPauseFetchesOnlyTheRest()
        {
            Assert.Throws<OperationCanceledException>(() => Run(false, new CancellationTokenSource()));
            // The empty b.txt fails the size check and a.txt passes it, so only b.txt is fetched.
            Assert.Equal(new[] { "sub dir/b.txt" }, Run(false));
            Assert.Empty(patcher.Check(patcher.ReadManifest(), true));
        }

        [Fact]
        public void RepairReplacesAFileOfTheRightSizeButOtherContent()
        {
            Run(false);
            // Same length but different content, so only the MD5 pass in repair sees the change.
            File.WriteAllText(Path.Combine(folder, "a.txt"), "ALPHA");
            Assert.Empty(Run(false));
            Assert.Equal(new[] { "a.txt" }, Run(true));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(folder, "a.txt")));
        }

        [Fact]
        public void AnUnreachableServerOrAMissingFileRaisesAnError()
        {
            Assert.Throws<WebException>(() => new Patcher(new Uri(folder + "/none/").AbsoluteUri, folder).ReadManifest());
            File.Delete(Path.Combine(server, "a.txt"));
            Assert.Throws<WebException>(() => Run(false));
        }
    }
}
