// Stands in for WPF's System.Windows.MessageBox (PresentationFramework), which Mono does not ship.
// The message is shown in a Windows Forms message box.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            System.Windows.Forms.MessageBox.Show(messageBoxText);
        }
    }
}
