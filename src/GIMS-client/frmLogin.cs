using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GIMS_client
{
    /// <summary>
    /// Asks for the FTP user name, password and host name, and stores them under MainClient.RegKeystr on OK.
    /// </summary>
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();

            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(MainClient.RegKeystr);
            if (null != regkey)
            {
                txtUserName.Text = (string)regkey.GetValue("UserName");
                txtPassword.Text = (string)regkey.GetValue("Password");
                txtHostName.Text = (string)regkey.GetValue("HostName");
                regkey.Close();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(MainClient.RegKeystr);
            regkey.SetValue("UserName", txtUserName.Text);
            regkey.SetValue("Password", txtPassword.Text);
            regkey.SetValue("HostName", txtHostName.Text);
            regkey.Close();
            this.DialogResult = DialogResult.OK;
        }
    }
}
