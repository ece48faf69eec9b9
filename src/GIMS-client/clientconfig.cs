/*
 * Loads the XML settings file from the given folder, or starts with an empty root when the file is
 * absent, and shows its day flags and hour and minute in the dialog's controls. Reads and writes
 * both go through ConfigElement, which adds a missing Schedule or Operation element under the
 * root. The file is written only when OK is clicked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GIMS_client
{
    /// <summary>
    /// Edits the download days and time of the working folder's GIMS.conf; OK writes them back.
    /// </summary>
    public partial class clientconfig : Form
    {
        /// <summary>
        /// The order must match dayBoxes, since index i pairs each attribute name with its
        /// checkbox.
        /// </summary>
        private static readonly string[] dayNames = { "Daily", "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
        private readonly CheckBox[] dayBoxes;
        private readonly string configPath;
        private readonly XDocument config;

        public clientconfig(string workingDir)
        {
            InitializeComponent();
            dayBoxes = new CheckBox[] { chkDaily, chkSun, chkMon, chkTue, chkWed, chkThu, chkFri, chkSat };

            configPath = workingDir + "\\GIMS.conf";
            config = File.Exists(configPath) ? XDocument.Load(configPath) : new XDocument(new XElement("GIMS"));
            for (int i = 0; i < dayNames.Length; i++)
            {
                // A missing attribute casts to null, so the box is checked only when the value is
                // exactly "1".
                dayBoxes[i].Checked = (string)ConfigElement("Schedule").Attribute(dayNames[i]) == "1";
            }
            numHour.Value = (int?)ConfigElement("Operation").Attribute("Hour") ?? 0;
            numMinute.Value = (int?)ConfigElement("Operation").Attribute("Minute") ?? 0;
        }

        private XElement ConfigElement(string name)
        {
            XElement element = config.Descendants(name).FirstOrDefault();
            if (element == null)
            {
                element = new XElement(name);
                config.Root.Add(element);
            }
            return element;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dayNames.Length; i++)
            {
                // Writes 1 or 0, which the constructor's "1" test reads back.
                ConfigElement("Schedule").SetAttributeValue(dayNames[i], dayBoxes[i].Checked ? 1 : 0);
            }
            ConfigElement("Operation").SetAttributeValue("Hour", (int)numHour.Value);
            ConfigElement("Operation").SetAttributeValue("Minute", (int)numMinute.Value);
            config.Save(configPath);
            // Setting DialogResult closes a modally shown dialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
