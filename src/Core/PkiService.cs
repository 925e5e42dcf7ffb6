/*
 * Keeps approved fingerprints in a per-user text file with one "address fingerprint" line each,
 * checks entries by exact line match, and records new approvals while building the result message.
 */
using System;
using System.IO;
using System.Linq;

namespace PkiCache.Core
{
  public class PkiParentProcessDetails {
    public string ProgramName { get; }
    public string LaunchAdvice { get; }

    public PkiParentProcessDetails(string programName, string launchAdvice) {
      ProgramName = programName;
      LaunchAdvice = launchAdvice;
    }
  }

  public class PkiService {
    /// <summary>
    /// Static, so every instance reads and writes the same file under the roaming application data
    /// folder.
    /// </summary>
    private static readonly string cacheFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PkiCache", "fingerprints.txt");

    public bool IsApprovedFingerprint(string fingerprint, string ipAddress) {
      // A missing file means not approved, and the match is on the whole line, so the same
      // fingerprint from "::2" doesn't match an entry for "::1".
      return File.Exists(cacheFile) && File.ReadAllLines(cacheFile).Contains(ipAddress + " " + fingerprint);
    }

    public string ProcessFingerprint(string fingerprint, string ipAddress, bool approved, bool cacheFingerprint, PkiParentProcessDetails details) {
      // Rejected fingerprints are never stored, even when caching was requested.
      bool remember = approved && cacheFingerprint;
      if (remember) {
        // Creates the folder before the first append; an existing folder is left as is.
        Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
        File.AppendAllText(cacheFile, ipAddress + " " + fingerprint + Environment.NewLine);
      }
      // For example, approved and cached with program "App" and empty advice gives "...from ::1
      // was authenticated for App and remembered."; the advice is appended with no separator.
      return "The communications fingerprint \"" + fingerprint + "\" from " + ipAddress + " was " + (approved ? "" : "not ") + "authenticated" + (details.ProgramName == "" ? "" : " for " + details.ProgramName) + (remember ? " and remembered." : ".") + details.LaunchAdvice;
    }
  }
}
