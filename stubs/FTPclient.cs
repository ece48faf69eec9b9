// Stand-in for the WinFTP.Library FTP client that GIMS-client was built against.
// Only what GIMS-client calls; the download is real, over the framework's FtpWebRequest.
using System.IO;
using System.Net;

namespace WinFTP.Library
{
    public class FTPclient
    {
        private readonly string password;

        public FTPclient(string hostname, string username, string password)
        {
            Hostname = hostname;
            Username = username;
            this.password = password;
        }

        /// <summary>Host name of the FTP server, with an optional ":port".</summary>
        public string Hostname { get; }

        public string Username { get; }

        public string CurrentDirectory { get; set; } = "/";

        /// <summary>Downloads the server's file sourceFilename (a path from the server's root) to localFilename.</summary>
        public void Download(string sourceFilename, string localFilename)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + Hostname + sourceFilename);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = new NetworkCredential(Username, password);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream source = response.GetResponseStream())
            using (FileStream target = new FileStream(localFilename, FileMode.Create, FileAccess.Write))
            {
                source.CopyTo(target);
            }
        }
    }
}
