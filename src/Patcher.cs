using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

namespace RadixLauncher
{
    /// <summary>
    /// Installs, updates and repairs the game in a folder against the patch server, whose manifest.txt
    /// lists one file a line: md5 in lower-case hex, size in bytes, path (relative, with forward slashes).
    /// </summary>
    internal class Patcher
    {
        public class Entry { public string Md5, Path; public long Size; }

        readonly string baseUrl, folder;

        public Patcher(string baseUrl, string folder) { this.baseUrl = baseUrl; this.folder = folder; }

        public List<Entry> ReadManifest()
        {
            using (var web = new WebClient())
                return web.DownloadString(baseUrl + "manifest.txt").Split('\n').Select(line => line.TrimEnd('\r').Split(new[] { ' ' }, 3))
                    .Where(part => part.Length == 3).Select(part => new Entry { Md5 = part[0], Size = long.Parse(part[1]), Path = part[2] }).ToList();
        }

        public string LocalPath(Entry entry) => Path.Combine(folder, entry.Path);

        /// <summary>The files of the manifest that are missing or differ, by size alone or by size and MD5.</summary>
        public List<Entry> Check(List<Entry> manifest, bool byMd5) => manifest.Where(entry =>
        {
            var file = new FileInfo(LocalPath(entry));
            return !file.Exists || file.Length != entry.Size || byMd5 && Md5(file.FullName) != entry.Md5;
        }).ToList();

        static string Md5(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>Fetches the files, reporting the file being fetched and the bytes done of all to fetch.</summary>
        public void Download(List<Entry> files, Action<string, long, long> progress, CancellationToken cancel)
        {
            long total = files.Sum(entry => entry.Size), done = 0;
            var buffer = new byte[65536];
            using (var web = new WebClient())
                foreach (var entry in files)
                {
                    var path = LocalPath(entry);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var input = web.OpenRead(baseUrl + string.Join("/", entry.Path.Split('/').Select(Uri.EscapeDataString))))
                    using (var output = File.Create(path))
                        for (int read; (read = input.Read(buffer, 0, buffer.Length)) > 0; progress(entry.Path, done += read, total))
                        {
                            cancel.ThrowIfCancellationRequested();
                            output.Write(buffer, 0, read);
                        }
                }
        }
    }
}
