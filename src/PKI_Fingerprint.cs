/*
 * Decides whether a communications fingerprint for an IP address is accepted and reports the
 * outcome and a message through the returnResult callback. Fingerprints that PkiService already
 * approves are accepted at once. Otherwise a modal acknowledgement dialog is shown when an owner
 * window is given, and is run on the owner Form's UI thread when needed. The user's choice, the
 * cache flag and the launching program details are then passed to ProcessFingerprint, whose
 * message is returned.
 */
using PkiCache.Core;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PkiCache
{
    public class PKI_Fingerprint {
    public static void Recognized(string fingerprint, string ipAddress, Action<bool, string> returnResult, IWin32Window owner = null) {

      PkiService pkiService = new PkiService();
      if (pkiService.IsApprovedFingerprint(fingerprint, ipAddress)) {
        returnResult(true, "The communications fingerprint \"" + fingerprint + "\" was previously authenticated.");
      }
      else {
        string launchAdvice = "";
        bool approved = false;
        string programName = "";
        bool cacheFingerprint = false;


       // A Form owner also supplies its title as the program name and its icon to the dialog.
       if (owner is Form parent) {
       programName = parent.Text;
          if (parent.InvokeRequired) {// we are not in the UI thread for the program
            // Invoke blocks until the dialog closes on the UI thread, so approved and
            // cacheFingerprint are set before the code below reads them.
            parent.Invoke(new Action(() => { // so invoke the dialog function within the owner
            approved = ShowAcknowledgeDialog(owner, ipAddress, fingerprint, out cacheFingerprint, pkiService, programName, parent.Icon); }));
          }

          else { // we are in the UI thread for the program

            approved = ShowAcknowledgeDialog(owner, ipAddress, fingerprint, out cacheFingerprint, pkiService, programName, parent.Icon); }

       }

        else if (owner != null) // owner is an IWin32Window but not a Form
          {
            approved = ShowAcknowledgeDialog(owner, ipAddress, fingerprint, out cacheFingerprint, pkiService);
        }


        // With no owner no dialog is shown, so approved stays false and the service advice is
        // added.
        if (!approved && owner == null) {
          launchAdvice = "\nNOTE: The launching program appears to be running as a service.  It must be run with a user interface to allow for new communications fingerprints to be authenticated";
        }
        PkiParentProcessDetails pkiParentProcessDetails = new PkiParentProcessDetails(programName, launchAdvice);

        // Rejected fingerprints also go through ProcessFingerprint, so every unrecognized
        // fingerprint gets its message from the service.
        string result = pkiService.ProcessFingerprint(fingerprint, ipAddress, approved, cacheFingerprint, pkiParentProcessDetails);
        
        returnResult(approved, result);
      }
    }



    private static bool ShowAcknowledgeDialog(IWin32Window owner, string ipAddress, string fingerprint, out bool cacheFingerprint, PkiService pkiService, string programName = "", Icon launchingIcon = null) {
      AcknowledgeFingerprint acknowledgeFingerprint = new AcknowledgeFingerprint(ipAddress, fingerprint, programName, pkiService, launchingIcon);
      acknowledgeFingerprint.ShowDialog(owner);
      // Caching is reported only when the dialog was accepted; a ticked Cache with rejection still
      // yields false.
      cacheFingerprint = false;
      if (acknowledgeFingerprint.Accepted && acknowledgeFingerprint.Cache) {
        cacheFingerprint = true;
      }
      return acknowledgeFingerprint.Accepted;
    }

  }
}
