/*
 * Shows the given serial numbers in a list between a prompt and an OK/Cancel row, and after
 * closing reports the index of the picked row, which matches its position in the array passed in.
 */
namespace ElnoRex.Obbera330Factory
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Lets the user pick one of several analysers connected at the same time by its serial number.
    /// </summary>
    public class SelectSerialNumberDialog : Form
    {
        private readonly ListBox serialNumbers = new ListBox();

        public SelectSerialNumberDialog(string[] serials)
        {
            Text = "Select analyser";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(280, 200);

            Label label = new Label { Text = "Several analysers are connected. Select one by its serial number:", Dock = DockStyle.Top, Height = 36 };
            serialNumbers.Dock = DockStyle.Fill;
            serialNumbers.Items.AddRange(serials);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Right-to-left flow puts the first-added Cancel at the right edge and OK to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            // The Fill list is added first, so docking lays it out last and gives it only the
            // space between the top label and the bottom button row.
            Controls.Add(serialNumbers);
            Controls.Add(label);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Index of the chosen serial number; -1 when none is chosen.</summary>
        public int SelectedSerialNumberIndex
        {
            // OK can close the dialog with no row selected, which yields -1.
            get { return serialNumbers.SelectedIndex; }
        }
    }
}
