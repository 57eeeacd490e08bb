/*
 * Displays one license or subscription row as a read-only property sheet. The row's Infos column
 * holds a Guid whose 16 bytes pack the license flags and counters. The DataRow constructor unpacks
 * those bytes and picks the multiple-license or single-license property class from a flag bit. It
 * fills that class's own fields, then the shared ones, and hands the object to the PropertyGrid.
 * The DisplayName, Category and ReadOnly attributes on the nested classes decide how the grid
 * labels, groups and locks each property.
 */
using PririDex.dotNetProtector.CloudLicensing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MyLicenses
{
    public partial class FormProperties : Form
    {
        /// <summary>
        /// Fields shown for every license; the grid groups them under "Common" and blocks editing.
        /// </summary>
        private class CommonProps
        {
            [DisplayName("License / Subscription Id")]
            [Category("Common")]
            [ReadOnly(true)]
            public System.Guid Id { get; set; }

            [DisplayName("Software Id")]
            [Category("Common")]
            [ReadOnly(true)]
            public string SoftwareId { get; set; }

            [DisplayName("Friendly Name")]
            [Category("Common")]
            [ReadOnly(true)]
            public string FriendlyName { get; set; }

            [Category("Common")]
            [ReadOnly(true)]
            public string Version { get; set; }

            [DisplayName("Product Key")]
            [Category("Common")]
            [ReadOnly(true)]
            public string ProductKey { get; set; }

            [DisplayName("End Of Subscription")]
            [Category("Common")]
            [ReadOnly(true)]
            public string EndOfSubscription { get; set; }

            [DisplayName("Limit runtime licesenses date to End Of Subscription")]
            [Category("Common")]
            [ReadOnly(true)]
            public bool Persist { get; set; }

            [DisplayName("License / Subscription Number")]
            [Category("Common")]
            [ReadOnly(true)]
            public uint Number { get; set; }
            
            /// <summary>
            /// Holds the raw value of byte 3 of Infos, shown as a plain number.
            /// </summary>
            [Category("Common")]
            [ReadOnly(true)]
            public byte Features { get; set; }

            [DisplayName("Activation Period (days)")]
            [Category("Common")]
            [ReadOnly(true)]
            public ushort ActivationPeriod { get; set; }

            [Category("Common")]
            [ReadOnly(true)]
            public bool Activated { get; set; }
        }

        /// <summary>
        /// Adds the fields decoded only when the multiple-license flag is clear.
        /// </summary>
        private class SingleProps : CommonProps
        {

            [Category("Single License")]
            [ReadOnly(true)]
            public byte Tolerance { get; set; }

            [DisplayName("Allowed Kinds")]
            [Category("Single License")]
            [ReadOnly(true)]
            public string Allowedkinds { get; set; }
        }

        /// <summary>
        /// Adds the fields decoded only when the multiple-license flag is set; LicenseCount is a
        /// string so it can also show "Unlimited (Site)".
        /// </summary>
        private class MultipleProps : CommonProps
        {
            [DisplayName("License Count")]
            [Category("Multiple License")]
            [ReadOnly(true)]
            public string LicenseCount { get; set; }

            [DisplayName("Allowed Kinds")]
            [Category("Multiple License")]
            [ReadOnly(true)]
            public string AllowedKinds { get; set; }

            [DisplayName("Active Server Id")]
            [Category("Multiple License")]
            [ReadOnly(true)]
            public string ActiveServerId { get; set; }

            [DisplayName("Activated Count")]
            [Category("Multiple License")]
            [ReadOnly(true)]
            public int ActivatedLicenses { get; set; }
        }

        public FormProperties()
        {
            InitializeComponent();
            props.ViewForeColor = Color.FromArgb(0x00, 0x00, 0x01);
        }

        /// <summary>
        /// Expects columns Id, Infos, Major, Minor, SoftwareId, SoftwareName, ProductKey and nLics,
        /// plus ActiveServerId for multiple licenses; the casts throw if a column holds DBNull or
        /// another type.
        /// </summary>
        public FormProperties(DataRow dr)
            : this()
        {
            Text = string.Format("Properties - {0}", dr["Id"]);

            // Guid.ToByteArray returns 16 bytes; every offset read below falls within bytes 0 to
            // 11.
            byte[] b = ((System.Guid)dr["Infos"]).ToByteArray();

            CommonProps cp;
            // Bit 7 of byte 2 selects the layout: b[2] = 0x85 takes the multiple branch, 0x05 the
            // single branch.
            if ((b[2] & 128) != 0)
            {
                MultipleProps mp;
                // cp keeps a base-class reference so the common fields below fill whichever
                // subclass was created.
                cp = mp = new MultipleProps();
                ushort lc = Utilities.ReadUInt16(b, 8);
                // A stored count of zero means no limit, so 0 shows "Unlimited (Site)" while 25
                // shows "25".
                mp.LicenseCount = (lc != 0) ? lc.ToString() : "Unlimited (Site)";
                // The low five bits of byte 0 are kind flags here: 0x0C (8 | 4) yields "Device /
                // User", and no bits set yields an empty string.
                int kinds = (b[0] & 0x1F);
                List<string> items = new List<string>();
                if ((kinds & 16) != 0) items.Add("Site");
                if ((kinds & 8) != 0) items.Add("Device");
                if ((kinds & 4) != 0) items.Add("User");
                if ((kinds & 2) != 0) items.Add("Concurrent Devices");
                if ((kinds & 1) != 0) items.Add("Concurrent Users");
                mp.AllowedKinds = string.Join(" / ", items.ToArray());
                mp.ActiveServerId = dr["ActiveServerId"].ToString();
                mp.ActivatedLicenses = (int)dr["nLics"];

            }
            else
            {
                SingleProps sp;
                cp = sp = new SingleProps();
                // In the single layout the same five low bits of byte 0 are a tolerance from 0 to
                // 31 rather than kind flags.
                sp.Tolerance = (byte)(b[0] & 0x1F);
                // Bytes 8-9 are the license count in the multiple layout but kind flags here: 3
                // yields "Computer / Usb".
                ushort kinds = Utilities.ReadUInt16(b, 8);
                List<string> items = new List<string>();
                if ((kinds & 1) != 0) items.Add("Computer");
                if ((kinds & 2) != 0) items.Add("Usb");
                if ((kinds & 4) != 0) items.Add("Smart BIOS");
                if ((kinds & 8) != 0) items.Add("MAC Address");
                if ((kinds & 16) != 0) items.Add("User");
                sp.Allowedkinds = string.Join(" / ", items.ToArray());
            }

            int major = (int)dr["Major"];
            int minor = (int)dr["Minor"];
            string version;
            // -1 acts as a wildcard: major -1 gives "x.y", major 2 with minor -1 gives "2.x", and
            // 2 with 5 gives "2.5".
            if (major == -1)
                version = "x.y";
            else if (minor == -1)
                version = string.Format("{0}.x", major);
            else
                version = string.Format("{0}.{1}", major, minor);
            cp.Version = version;

            cp.Id = (Guid)dr["Id"];
            // The long is reinterpreted as unsigned and padded to 16 hex digits, so 255 shows
            // "0x00000000000000FF" and -1 shows "0xFFFFFFFFFFFFFFFF".
            cp.SoftwareId = string.Format("0x{0}", ((ulong)(long)dr["SoftwareId"]).ToString("X").PadLeft(16, '0'));
            cp.FriendlyName = dr["SoftwareName"].ToString();
            cp.ProductKey = dr["ProductKey"].ToString();
            // Bit 7 of byte 0 is separate from the five low bits decoded above, so it has the same
            // meaning in both layouts.
            cp.Persist = (b[0] & 0x80) != 0;
            // Bytes 10-11 hold a day count added to MainForm.dtProtector; zero means there is no
            // end date.
            uint days = Utilities.ReadUInt16(b, 10);
            if (days != 0)
            {
                DateTime dt = MainForm.dtProtector.AddDays(days);
                cp.EndOfSubscription = dt.ToString();
            }
            else
                cp.EndOfSubscription = "Permanent License";
            cp.Number = Utilities.ReadUInt32(b, 4);
            cp.Features = b[3];

            // The mask keeps the low 11 bits, so the period ranges from 0 to 2047 days; the two
            // bytes read overlap byte 2, which is tested for the layout flag above.
            cp.ActivationPeriod = (ushort)(Utilities.ReadUInt16(b, 1) & 0x07FF);
            cp.Activated = ((int)dr["nLics"] != 0);
            props.SelectedObject = cp;
        }
    }
}
