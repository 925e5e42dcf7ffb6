/*
 * Opens an empty window and, once it is shown, runs the fingerprint check on the command-line
 * arguments, prints the verdict and message, then closes.
 */
using PkiCache;
using System;
using System.Windows.Forms;

class Program {
  [STAThread]
  static void Main(string[] args) {
    Form form = new Form { Text = "Example" };
    form.Shown += (sender, e) => {
      // Needs at least two arguments; a third argument of exactly "--service" passes null instead
      // of the form.
      PKI_Fingerprint.Recognized(args[0], args[1], (approved, message) => Console.WriteLine(approved + " " + message), args.Length > 2 && args[2] == "--service" ? null : form);
      form.Close();
    };
    Application.Run(form);
  }
}
