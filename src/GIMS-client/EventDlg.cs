using System.Windows.Forms;

namespace GIMS_client
{
    /// <summary>
    /// Shows the download history; MainClient fills listBox1.
    /// </summary>
    public partial class EventDlg : Form
    {
        public EventDlg()
        {
            InitializeComponent();
        }
    }
}
