using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GIMS_client
{
    /// <summary>
    /// Asks for the FTP user name, password and host name, and stores them under MainClient.RegKeystr on OK,
    /// the password encrypted for the current user (DPAPI).
    /// </summary>
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();

            // OpenSubKey returns null when nothing has been stored, which leaves the fields empty.
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(MainClient.RegKeystr);
            if (null != regkey)
            {
                txtUserName.Text = (string)regkey.GetValue("UserName");
                // DPAPI with CurrentUser scope decrypts only for the Windows user who saved it.
                txtPassword.Text = StoredPassword(regkey);
                txtHostName.Text = (string)regkey.GetValue("HostName");
                regkey.Close();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(MainClient.RegKeystr);
            regkey.SetValue("UserName", txtUserName.Text);
            // The blob is stored as binary bytes. StoredPassword reverses it with the same UTF-8
            // encoding and scope.
            regkey.SetValue("Password", ProtectedData.Protect(Encoding.UTF8.GetBytes(txtPassword.Text), null, DataProtectionScope.CurrentUser));
            regkey.SetValue("HostName", txtHostName.Text);
            regkey.Close();
            // Setting DialogResult closes the modal dialog with OK. Cancel closes it without
            // writing.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>The password stored under the key by OK, decrypted for the current user.</summary>
        internal static string StoredPassword(RegistryKey regkey)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect((byte[])regkey.GetValue("Password"), null, DataProtectionScope.CurrentUser));
        }
    }
}
