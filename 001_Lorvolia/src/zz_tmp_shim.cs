namespace Lorvolia { class FrmBusy : System.Windows.Forms.Form { public FrmBusy(string a, string b, bool c, bool d = true) { } public string TaskDescription { get; set; } } }
namespace LorvoliaUtils { class TmpShim { } }
