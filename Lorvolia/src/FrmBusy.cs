/*
 * Shows a white window with a task title, a logo and a wrapping tip line while work runs, and
 * hides it when the work ends. The show methods run the given work on the thread pool and send
 * changes to the window back to the UI thread with Invoke or BeginInvoke.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Lorvolia.FrmProjectOpen;

namespace Lorvolia
{
  public partial class FrmBusy : Form
  {
    private string _taskDescription;
    /// <summary>
    /// Kept apart from TopMost because ShowNonModal clears TopMost, and ShowModal sets it back from
    /// this value.
    /// </summary>
    public bool IsTopMost { get; set; }

    public string TaskDescription
    {
      get => _taskDescription;
      set
      {
        // The setter may be called from a worker thread; BeginInvoke queues the update on the UI
        // thread without blocking the caller.
        if (InvokeRequired)
        {
          BeginInvoke(new Action(() =>
          {
            _taskDescription = value;
            _lblTips.Text = _taskDescription;
            Refresh();
          }));
        }
        else
        {
          _taskDescription = value;
          _lblTips.Text = _taskDescription;
          Refresh();
        }
      }
    }
    public FrmBusy(string sTask, string sTip, bool auto, bool isTopMost = true)
    {
      InitializeComponent();
      _lbTask.Text = sTask;
      IsTopMost = isTopMost;
      TopMost = IsTopMost;
      // The tip label is built here rather than in InitializeComponent; it wraps at 384 pixels
      // wide and grows downward.
      _lblTips = new Label();
      _lblTips.Text = sTip;
      _lblTips.Location = new Point(8, 206);
      _lblTips.AutoSize = true;
      _lblTips.MaximumSize = new Size(384, 0);
      this.Controls.Add(_lblTips);
    }

    public void ShowNonModal()
    {
      TopMost = false;
      Show();
    }

    public async Task ShowModal(System.Func<Task> backgroundTask=null)
    {
      // Ensure UI thread handles it
      if (!IsHandleCreated)
      {
        // Invoke needs a window handle, so one is forced when the form has not been shown yet.
        CreateHandle();
      }

      Invoke(new Action(() =>
      {
        TopMost = IsTopMost;
        this.Show();
      }));
      if (backgroundTask != null)
      {
        await Task.Run(backgroundTask);
      }
      else
      {
        // With no work given, the window stays up for 2000 ms before hiding.
        await Task.Delay(2000);
      }

      Invoke(new Action(() => this.Hide()));
    }
    public void ShowWithBackgroundTask(Func<Task> backgroundTask)
    {
      Show();

      // No await, Task runs in the background
      Task.Run(async () =>
      {
        try
        {
          await backgroundTask();  // Execute background task
        }
        finally
        {
          // Ensure UI updates happen on the main thread
          Invoke(new Action(HideBusyForm));
        }
      });
    }

    public void HideBusyForm()
    {
      Invoke(new Action(() => this.Hide()));
    }

    public Task<bool> RunWorkerAsync(ImportWorker wrk)
    {
      var tcs = new TaskCompletionSource<bool>();

      Task.Run(() =>
      {
        try
        {
          // Perform the work
          wrk.Work();

          // A run that returns without throwing but leaves BSuccess false still fails the task,
          // with SError as the exception message.
          if (wrk.BSuccess)
          {
            tcs.SetResult(true);
          }
          else
          {
            tcs.SetException(new Exception(wrk.SError));
          }
        }
        catch (Exception ex)
        {
          tcs.SetException(ex);
        }
      });

      return tcs.Task;
    }
  }
}
