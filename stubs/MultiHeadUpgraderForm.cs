// Stand-in for the multi-head upgrader's window (MultiHeadUpgrader.exe, 287): the tree holds only its start
// (Program.cs: help, RBM status updates) and none of its UI or its upgrade of a kiosk group (copying the media,
// scheduling tasks on and restarting the other kiosks). This window says so and closes on Exit; nothing is upgraded.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MultiHeadUpgrader
{
    public class MultiHeadUpgraderForm : Form
    {
        public MultiHeadUpgraderForm(string[] args)
        {
            Text = "Multi-Head Upgrader";
            ClientSize = new Size(480, 160);
            StartPosition = FormStartPosition.CenterScreen;
            var message = new Label
            {
                Text = "The multi-head upgrade is not part of this build: no kiosk is upgraded." +
                    (args != null && args.Length > 0 ? Environment.NewLine + "Arguments: " + string.Join(" ", args) : ""),
                Location = new Point(16, 16),
                Size = new Size(448, 80),
            };
            var exit = new Button { Text = "Exit", Location = new Point(384, 116), Size = new Size(80, 28) };
            exit.Click += (sender, e) => Close();
            Controls.Add(message);
            Controls.Add(exit);
            AcceptButton = exit;
        }
    }
}
