/*
 * Shows a dialog asking whether to accept a fingerprint received from an address, with a checkbox
 * for remembering it; callers read Accepted and Cache after it closes.
 */
using PkiCache.Core;
using System.Drawing;
using System.Windows.Forms;

namespace PkiCache
{
  public class AcknowledgeFingerprint : Form {
    private CheckBox remember = new CheckBox { Text = "Remember this fingerprint", Bounds = new Rectangle(10, 70, 380, 24) };

    /// <summary>
    /// Only the Accept button's OK result counts; Reject or any other result reads as not accepted.
    /// </summary>
    public bool Accepted => DialogResult == DialogResult.OK;
    public bool Cache => remember.Checked;

    public AcknowledgeFingerprint(string ipAddress, string fingerprint, string programName, PkiService pkiService, Icon launchingIcon) {
      Text = "Communications fingerprint";
      // A null icon keeps the form's default icon.
      Icon = launchingIcon ?? Icon;
      // An empty program name gives the wording "This program" instead of a quoted name.
      Label question = new Label { Bounds = new Rectangle(10, 10, 380, 60), Text = (programName == "" ? "This program" : "The program \"" + programName + "\"") + " received the communications fingerprint \"" + fingerprint + "\" from " + ipAddress + ". Do you accept it?" };
      Button accept = new Button { Text = "Accept", DialogResult = DialogResult.OK, Location = new Point(230, 100) };
      Button reject = new Button { Text = "Reject", DialogResult = DialogResult.Cancel, Location = new Point(315, 100) };
      Controls.AddRange(new Control[] { question, remember, accept, reject });
      // Enter presses Accept and Escape presses Reject.
      AcceptButton = accept;
      CancelButton = reject;
      ClientSize = new Size(400, 135);
    }
  }
}
