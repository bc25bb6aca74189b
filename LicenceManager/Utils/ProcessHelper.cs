/*
 * Hands a file, folder or URL to the operating system shell so its default handler opens it.
 */
using System.Diagnostics;

namespace LicenceManager.Utils
{
    public static class ProcessHelper
    {
        public static void OpenInShell(string target)
        {
            if (string.IsNullOrWhiteSpace(target))
                return;
            // Shell execution lets the registered handler open non-executable targets; blank
            // targets were already skipped silently.
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
        }
    }
}
