/*
 * Holds the state that the MainClient parts share: version info for the About box, the FTP
 * credentials and client, the parsed hour and minute, the destination folder, the pad device
 * handle, the schedule timer and a saved menu caption.
 */
using System.Windows.Forms;
using System.Diagnostics;

using WinFTP.Library;
using Ionic.Zip;
using Microsoft.Win32;

using System.Reflection;
using System.Security.AccessControl;
using Interlink.ePad.ePadVision;
using Schedule;
namespace GIMS_client
{
 public partial class MainClient : Form
 {
     private Assembly asm;
     private FileVersionInfo fvi;
     private RegistryKey regkey;
     
     private string txtUserName;
     private string txtPassword;
     private string txtHostName;
     FTPclient objFtp;
     
     private int acthour = 0;
     private int actminute = 0;
     
     private string destfolder;
     private ePadVision ePadInstance;

     private ScheduleTimer TickTimer;
     private string origtext = null;
 }
}
