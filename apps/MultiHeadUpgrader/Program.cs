/*
 * Handles command-line switches before any UI is shown, otherwise launching the upgrader window.
 * "/?" shows a help box listing the demo-mode files and the rbmupdate syntax. "/rbmupdate" writes
 * an RBM status through AutomationMgr and ends without opening a form. Any other arguments, or
 * none, are handed to MultiHeadUpgraderForm, whose message loop runs until it closes.
 */
using System;
using System.Windows.Forms;
using MhuLib;

namespace MultiHeadUpgrader {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            if (args.Length > 0) {
                // Only the first argument is checked, and the match is case-sensitive, so "/?"
                // must be typed exactly.
                if (args[0].Equals("/?")) {
                    string caption = "HELPFUL STUFF";
                    string message = "DEMO MODES:" +
                        "Create any of these files. C:\\temp\\MhuDemo<n>.txt. " +
                        "Where <n> is:\t1 - Show Welcome screen." +
                        "\t2 - Stop after each step.\t3 - Show final Done screen." +
                        "\t4 - Turn off TopMost." +
                        "\t5 - Turn off reboot on Exit." +
                        "\t6 - Stop before 'Copy files from Media'." +
                        "\t7 - Don't reboot KPKs." +
                        "\t8 - Turn off version checking." +
                        "\t9 - Media with same version will upgrade (allows Nightly)." +
                        " 10 - Current time instead of midnight when scheduling remote tasks " +
                        "FORCE RBM STATUS UPDATE  [ /rbmupdate [start | success | fatal [reason] | retry [reason] ]";
                    MessageBox.Show(message, caption);
                    Application.Exit();
                    // Returning here keeps the main form from being created after the help box
                    // closes.
                    return;
                }
                if (args[0].ToLower().Equals("/rbmupdate")) {
                    // With no subcommand or an unrecognized one, no status is written but the
                    // program still ends.
                    if (args.Length > 1) {
                        AutomationMgr m = new AutomationMgr();
                        if (args[1].ToLower().Equals("start")) m.CreateRbmStatusStart();
                        if (args[1].ToLower().Equals("success")) m.CreateRbmStatusSuccess();
                        if (args[1].ToLower().Equals("fatal")) {
                            // Only args[2] becomes the reason, so a multi-word reason needs
                            // quoting. The same text fills both reason parameters.
                            string reason = args.Length > 2 ? args[2] : "unknown reason";
                            m.CreateRbmStatus(reason, reason, "MultiHeadUpgrade_Fatal");
                        }
                        if (args[1].ToLower().Equals("retry")) {
                            string reason = args.Length > 2 ? args[2] : "unknown reason";
                            m.CreateRbmStatus(reason, reason, "MultiHeadUpgrade_Retrying");
                        }
                    }
                    Application.Exit();
                    return;
                }
            }
            // These calls must come before the first window is created, which is why they run
            // before the form is constructed.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MultiHeadUpgraderForm(args));
        }
    }
}
