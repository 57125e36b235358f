/*
 * Runs a borderless WPF launcher window whose layout is parsed from Ui.Xaml and whose controls are
 * found by name and wired to handlers. On start it opens a remembered or default install folder,
 * builds a Patcher for it, and checks the files by size on a worker thread; the result labels the
 * main button PLAY, UPDATE or INSTALL. The main, Repair and Resume buttons call Run, which fetches
 * differing files off the UI thread and sends progress back through the Dispatcher. The handlers
 * share folder, patcher, manifest, cancel and repairing: a null manifest means no check has
 * succeeded yet, and a non-null cancel means a download can be paused or resumed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace RadixLauncher
{
    /// <summary>The launcher window: shows the parsed Ui.Xaml and joins each of its named parts to its job.</summary>
    internal class LauncherWindow : Window
    {
        /// <summary>
        /// PatchUrl is joined directly to file names such as "backdrop.jpg", so it needs a trailing
        /// slash.
        /// </summary>
        static readonly string PatchUrl = ConfigurationManager.AppSettings["PatchUrl"], GameExe = ConfigurationManager.AppSettings["GameExe"];
        /// <summary>
        /// Holds the folder last picked with Browse; startup reads and trims it.
        /// </summary>
        static readonly string Remembered = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RadixLauncher", "InstallFolder.txt");
        /// <summary>
        /// Parsed as a field initializer, before the constructor body runs, so Part can already
        /// look up named elements there.
        /// </summary>
        readonly FrameworkElement root = (FrameworkElement)XamlReader.Parse(Ui.Xaml);
        readonly Button mainButton, repairButton, browseButton, cancelButton;
        readonly TextBlock statusText, detailText, installPath, spaceText;
        readonly FrameworkElement bar, barHost, installPanel;
        string folder;
        Patcher patcher;
        List<Patcher.Entry> manifest;
        CancellationTokenSource cancel;
        bool repairing;

        [STAThread]
        static void Main() => new Application().Run(new LauncherWindow());

        T Part<T>(string name) => (T)root.FindName(name);

        /// <summary>
        /// Divides by 2^20 and keeps one decimal, so 5,242,880 bytes gives "5.0 MB".
        /// </summary>
        static string Megabytes(long bytes) => $"{bytes / 1048576.0:N1} MB";

        LauncherWindow()
        {
            Title = "Radix Online"; Width = 960; Height = 540; Content = root;
            WindowStyle = WindowStyle.None; ResizeMode = ResizeMode.NoResize; WindowStartupLocation = WindowStartupLocation.CenterScreen;
            mainButton = Part<Button>("MainButton"); repairButton = Part<Button>("RepairButton"); browseButton = Part<Button>("BrowseButton"); cancelButton = Part<Button>("CancelButton");
            statusText = Part<TextBlock>("StatusText"); detailText = Part<TextBlock>("DetailText"); installPath = Part<TextBlock>("InstallPath"); spaceText = Part<TextBlock>("SpaceText");
            bar = Part<FrameworkElement>("Bar"); barHost = Part<FrameworkElement>("BarHost"); installPanel = Part<FrameworkElement>("InstallPanel");
            Part<FrameworkElement>("TitleBar").MouseLeftButtonDown += (s, e) => DragMove();
            Part<Button>("MinButton").Click += (s, e) => WindowState = WindowState.Minimized;
            Part<Button>("CloseButton").Click += (s, e) => Close();
            // A backdrop that fails to load is ignored, and the window works without the image.
            try { Part<Image>("Backdrop").Source = new BitmapImage(new Uri(PatchUrl + "backdrop.jpg")); } catch { }
            browseButton.Click += (s, e) =>
            {
                // The dialog opens at the current folder; on OK the choice is saved before Open,
                // so the next launch reopens it.
                using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = folder })
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Remembered));
                        File.WriteAllText(Remembered, dialog.SelectedPath);
                        Open(dialog.SelectedPath);
                    }
            };
            // CreateDirectory returns the folder's DirectoryInfo and creates it if absent, so
            // Explorer always gets an existing path, quoted for spaces.
            Part<Button>("FolderButton").Click += (s, e) => Process.Start("explorer.exe", $"\"{Directory.CreateDirectory(folder).FullName}\"");
            repairButton.Click += (s, e) => Run(true);
            // The Cancel button's caption is its mode: "Resume" restarts Run in the last mode, and
            // otherwise the click cancels the running download.
            cancelButton.Click += (s, e) => { if ((string)cancelButton.Content == "Resume") Run(repairing); else cancel.Cancel(); };
            mainButton.Click += (s, e) =>
            {
                // Without a manifest the click retries the check; with one, a label other than
                // PLAY starts an install or update.
                if (manifest == null) Check();
                else if ((string)mainButton.Content != "PLAY") Run(false);
                else try { Process.Start(new ProcessStartInfo(Path.Combine(folder, GameExe)) { WorkingDirectory = folder }); }
                    catch (Exception ex) { statusText.Text = ex.Message; }
            };
            // cancel is still null here, so Enable leaves Pause disabled.
            Enable(true);
            Open(File.Exists(Remembered) ? File.ReadAllText(Remembered).Trim() : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RadixOnline"));
        }

        void Open(string path)
        {
            installPath.Text = folder = path;
            patcher = new Patcher(PatchUrl, path);
            Check();
        }

        async void Check()
        {
            // Cleared first, so a failed check leaves the main button retrying the check; the
            // worker sets it as soon as the manifest is read.
            manifest = null;
            statusText.Text = "Checking the game files...";
            try
            {
                var missing = await Task.Run(() => patcher.Check(manifest = patcher.ReadManifest(), false));
                spaceText.Text = $"Free space: {Megabytes(new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace)}   Game size: {Megabytes(manifest.Sum(entry => entry.Size))}";
                // Nothing missing gives PLAY; something missing but any manifest file present
                // locally gives UPDATE; none present gives INSTALL. For example, 2 of 10 missing
                // gives UPDATE with "2 of 10 files to fetch."
                Report(missing.Count == 0 ? "PLAY" : manifest.Any(entry => File.Exists(patcher.LocalPath(entry))) ? "UPDATE" : "INSTALL",
                    missing.Count == 0 ? "The game is up to date." : $"{missing.Count} of {manifest.Count} files to fetch.");
            }
            catch (Exception ex) { manifest = null; statusText.Text = "Can't check the game files: " + ex.Message; }
        }

        void Report(string label, string status)
        {
            mainButton.Content = label;
            // The folder choice panel shows only for a fresh install.
            installPanel.Visibility = label == "INSTALL" ? Visibility.Visible : Visibility.Collapsed;
            statusText.Text = status;
        }

        async void Run(bool repair)
        {
            // Kept so Resume repeats a repair as a repair.
            repairing = repair;
            cancel = new CancellationTokenSource();
            var token = cancel.Token;
            cancelButton.Content = "Pause";
            Enable(false);
            try
            {
                var count = await Task.Run(() =>
                {
                    // The manifest is read again here, and repair adds the MD5 comparison. On
                    // resume, files written whole pass the size check, while a file cut short is
                    // smaller than its listed size and is fetched again.
                    var files = patcher.Check(patcher.ReadManifest(), repair);
                    patcher.Download(files, Progress, token);
                    return files.Count;
                });
                // Cleared on success and on error so Enable disables the Cancel button; after a
                // pause it stays set, so the button stays enabled as Resume.
                cancel = null;
                Report("PLAY", repair ? $"Repair done. Files repaired: {count}" : "The game is ready.");
            }
            catch (OperationCanceledException) { statusText.Text = "Paused."; cancelButton.Content = "Resume"; }
            catch (Exception ex) { cancel = null; statusText.Text = "Error: " + ex.Message; }
            Enable(true);
        }

        void Enable(bool on)
        {
            mainButton.IsEnabled = repairButton.IsEnabled = browseButton.IsEnabled = on;
            // Enabled only while a token source is kept, during a run or after a pause.
            cancelButton.IsEnabled = cancel != null;
        }

        /// <summary>
        /// Download calls this from the worker thread, so BeginInvoke queues the UI update on the
        /// window's thread.
        /// </summary>
        void Progress(string file, long done, long total) => Dispatcher.BeginInvoke(new Action(() =>
        {
            statusText.Text = "Downloading " + file;
            detailText.Text = $"{Megabytes(done)} of {Megabytes(total)}";
            // Example: a 800 px host with 25 of 100 MB done gives 200 px. Download sends no
            // progress for an empty list, so total is never zero here.
            bar.Width = barHost.ActualWidth * done / total;
        }));
    }
}
