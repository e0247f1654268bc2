using System.Collections.Generic;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// What FrmMain asks of an observation editor, whichever of the observation forms it is.
    /// </summary>
    public interface IFrmObservation
    {
        int ObservationIndex { get; }

        DialogResult DialogResult { get; set; }

        void Close();

        void Show(IWin32Window owner);

        DialogResult ShowDialog();

        DialogResult ShowDialog(IWin32Window owner);

        void Hide();

        void SetPredictions(List<string> predictions);

        void SetDetections(List<string> detections);

        void SetStartCode(string obCode);

        void SetStartPos(decimal nVal);

        void AllowScreenWrite();
    }
}
