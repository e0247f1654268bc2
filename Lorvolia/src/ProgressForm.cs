/*
 * Shows a centered dialog with a message, a marquee bar and a Cancel button. Cancel signals the
 * token exposed by Token, so work holding it can observe cancellation. UpdateMessage may be called
 * from any thread, and Dispose also releases the token source.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public class ProgressForm : Form
{
    private readonly CancellationTokenSource _cts;

    public CancellationToken Token => _cts.Token;

    private Label lblMessage;
    private ProgressBar progressBar;
    private Button btnCancel;

    public ProgressForm()
    {
        _cts = new CancellationTokenSource();

        // Form properties
        this.Text = "Processing...";
        this.Size = new Size(350, 150);
        this.StartPosition = FormStartPosition.CenterScreen;

        // Label
        lblMessage = new Label
        {
            Text = "Please wait, processing...",
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            AutoSize = false,
            Font = new Font("Segoe UI", 12F, FontStyle.Regular),
            Padding = new Padding(10)
        };

        // Progress Bar
        progressBar = new ProgressBar
        {
            Style = ProgressBarStyle.Marquee,
            Dock = DockStyle.Bottom,
            Height = 20,
            MarqueeAnimationSpeed = 30
        };

        // Cancel Button
        btnCancel = new Button
        {
            Text = "Cancel",
            Dock = DockStyle.Bottom,
            Height = 40
        };
        // Cancel only signals the token; it neither closes the form nor stops any work by itself.
        btnCancel.Click += (sender, args) => _cts.Cancel();

        // Add controls
        this.Controls.Add(lblMessage);
        // Docking is laid out from the last-added control backwards, so the button takes the
        // bottom edge, the bar sits above it and the label fills the rest; changing the order of
        // these adds changes the layout.
        this.Controls.Add(progressBar);
        this.Controls.Add(btnCancel);
    }

    public void UpdateMessage(string message)
    {
        if (lblMessage.InvokeRequired)
        {
            // Invoke blocks the calling thread until the UI thread has set the text.
            lblMessage.Invoke(new Action(() => lblMessage.Text = message));
        }
        else
        {
            lblMessage.Text = message;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _cts?.Dispose();
        }
        base.Dispose(disposing);
    }
}
