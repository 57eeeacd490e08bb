/*
 * Shows one license row as a read-only property sheet. The DataRow constructor unpacks the 16
 * bytes of the row's Infos Guid, plus other columns, into either a SingleProps or a MultipleProps
 * object. The high bit of byte 2 chooses which, and the result is handed to the PropertyGrid. The
 * nested classes' ReadOnly, DisplayName and Category attributes drive the grid's labels and
 * grouping. The parameterless constructor runs first through this(), so the grid exists before it
 * is filled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;

namespace MyLicenses
{
	public class FormProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Docked to fill the dialog; its SelectedObject is set once, at the end of the DataRow
		/// constructor.
		/// </summary>
		private PropertyGrid  props;

		public FormProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			props.ViewForeColor = Color.FromArgb(0, 0, 1);
		}

		/// <summary>
		/// The row must have Id, Infos (a Guid), Major, Minor, SoftwareId (Int64), SoftwareName,
		/// ProductKey and nLics columns, plus ActiveServerId for multiple licenses; a missing
		/// column or a different type throws.
		/// </summary>
		public FormProperties(DataRow dr):this ()
		{
			this.Text = string.Format("Properties - {0}", dr["Id"]);

			// Guid.ToByteArray yields 16 bytes, and the code below reads fields at fixed offsets 0
			// through 11 of that array.
			byte[] b = ((Guid)dr["Infos"]).ToByteArray(); 

			CommonProps p;

			// When bit 7 of byte 2 is set, the multiple-license layout is used; otherwise byte 0
			// and the value at offset 8 mean tolerance and single-license kinds instead.
			if((b[2] & 128)!= 0)
			{
				//multiple license

				MultipleProps mp = new MultipleProps();
				p = mp;
				// A count of zero is shown as an unlimited site license rather than as 0.
				UInt16 lic_count = Utilities.ReadUInt16(b, 8);
				mp.LicenseCount = lic_count == 0 ? "Unlimited (Site)" : lic_count.ToString();
				// Only the low five bits of byte 0 are kind flags; e.g. flags 8 and 4 become
				// "Device / User", and no set flags give an empty string.
				byte allowed_kinds = (byte)(b[0] & 31);

				bool b0 = (allowed_kinds & 16) != 0;//site
				bool b1 = (allowed_kinds & 8) != 0;//device
				bool b2 = (allowed_kinds & 4) != 0;//user
				bool b3 = (allowed_kinds & 2) != 0;//conc device
				bool b4 = (allowed_kinds & 1) != 0;//conc user

				List<string> l = new List<string>();
				if(b0)
					l.Add("Site");
				if(b1)
					l.Add("Device");
				if(b2)
					l.Add("User");
				if(b3)
					l.Add("Concurrent Devices");
				if(b4)
					l.Add("Concurrent Users");

				mp.AllowedKinds = string.Join(" / ", l.ToArray());
          
				mp.ActiveServerId = dr["ActiveServerId"].ToString();
				mp.ActivatedLicenses = (int)dr["nLics"];
			}
			else
			{
				SingleProps sp = new SingleProps();
				p = sp;
				// In the single layout those same low five bits of byte 0 are a tolerance value
				// from 0 to 31.
				sp.Tolerance = (byte)(b[0] & 31);
				// Here the kind flags come from the 16-bit value at offset 8, and only its bits 0
				// to 4 are tested.
				UInt16 allowed_kinds = Utilities.ReadUInt16(b, 8);

				bool b0 = (allowed_kinds  & 1) != 0;//computer
				bool b1 = (allowed_kinds  & 2) != 0;//usb .
				bool b2 = (allowed_kinds  & 4) != 0;//motherboard
				bool b3 = (allowed_kinds  & 8) != 0;//mac
				bool b4 = (allowed_kinds  & 16) != 0;//user

				List<string> l = new List<string>();
				if(b0)
					l.Add("Computer");
				if(b1)	
					l.Add("Usb");
				if(b2)	
					l.Add("Smart BIOS");
				if(b3)	
					l.Add("MAC Address");
				if(b4)	
					l.Add("User");

			  sp.Allowedkinds = string.Join(" / ", l.ToArray());

			 }
			
			 // -1 acts as a wildcard: major -1 gives "x.y", major 2 with minor -1 gives "2.x", and
			 // otherwise the result is e.g. "2.5".
			 int major = (int)dr["Major"];
			 int minor = (int)dr["Minor"];
			 
			 string version ;
			 if(major == -1)
				version = "x.y";
			 else if(minor == -1) 
				version = string.Format("{0}.x", major);
			else
					version = string.Format("{0}.{1}", major, minor);

		  p.Version = version;
          p.Id = (Guid)dr["Id"];
		  // Reinterpreting the signed column as unsigned prints all 16 hex digits, e.g. -1 becomes
		  // 0xFFFFFFFFFFFFFFFF and 255 becomes 0x00000000000000FF.
		  p.SoftwareId = string.Format("0x{0}", ((UInt64)(Int64)dr["SoftwareId"]).ToString("X").PadLeft(16, '0'));
		  p.FriendlyName = dr["SoftwareName"].ToString();
		  p.ProductKey = dr["ProductKey"].ToString();

		  // Bit 7 of byte 0 lies above the five flag or tolerance bits, so it is read the same way
		  // in both layouts.
		  p.Persist = (b[0] & 128) != 0;

		  // A day count added to MainForm.dtProtector; zero means no end date, while e.g. 365
		  // gives the base date plus 365 days.
		  UInt32 eos = Utilities.ReadUInt16(b, 10);
		  if(eos != 0)
		  {
			  DateTime date = MainForm.dtProtector.AddDays(eos);
			  p.EndOfSubscription = date.ToString();
		  }
		  else
			  p.EndOfSubscription = "Permanent License";

		  p.Number = Utilities.ReadUInt32(b, 4);
		  p.Features = b[3];
		  // Masking with 2047 keeps the low 11 bits, so the period ranges from 0 to 2047 days.
		  p.ActivationPeriod = (UInt16)(Utilities.ReadUInt16(b, 1) & 2047);
          // Any nonzero nLics counts as activated, in both layouts.
          p.Activated = ((int)dr["nLics"]) != 0;

		  props.SelectedObject = p;
		}

		/// <summary>
		/// ReadOnly stops the grid from editing values, and the shared "Common" category keeps
		/// these fields grouped apart from the subclass ones.
		/// </summary>
		class CommonProps
		{
			[ReadOnly(true), DisplayName("License / Subscription Id"), Category("Common")]
			public Guid Id { get; set; }

			[ReadOnly(true), DisplayName("Software Id"), Category("Common")]
			public string SoftwareId { get; set; }

			[ReadOnly(true), DisplayName("Friendly Name"), Category("Common")]
			public string FriendlyName { get; set; }

			[ReadOnly(true), Category("Common")]
			public string Version { get; set; }

			[ReadOnly(true), DisplayName("Product Key"), Category("Common")]
			public string ProductKey { get; set; }

			[ReadOnly(true), DisplayName("End Of Subscription"), Category("Common")]
			public string EndOfSubscription { get; set; }

			[ReadOnly(true), DisplayName("Limit runtime licesenses date to End Of Subscription"), Category("Common")]
			public bool Persist { get; set; }

			[ReadOnly(true), DisplayName("License / Subscription Number"), Category("Common")]
			public uint Number { get; set; }

			[ReadOnly(true), Category("Common")]
			public byte Features { get; set; }

			[ReadOnly(true), DisplayName("Activation Period (days)"), Category("Common")]
			public ushort ActivationPeriod { get; set; }

			[ReadOnly(true), Category("Common")]
			public bool Activated { get; set; }

		}

		class SingleProps : CommonProps
		{
			[ReadOnly(true), Category("Single License")]
			public byte Tolerance { get; set; }

			[ReadOnly(true), DisplayName("Allowed Kinds"), Category("Single License")]
			public string Allowedkinds { get; set; }

		}

		class MultipleProps : CommonProps
		{
			[ReadOnly(true), DisplayName("License Count"), Category("Multiple License")]
			public string LicenseCount { get; set; }

			[ReadOnly(true), DisplayName("Allowed Kinds"), Category("Multiple License")]
			public string AllowedKinds { get; set; }

			[ReadOnly(true), DisplayName("Active Server Id"), Category("Multiple License")]
			public string ActiveServerId { get; set; }

			[ReadOnly(true), DisplayName("Activated Count"), Category("Multiple License")]
			public int ActivatedLicenses { get; set; }

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProperties));
			this.props = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// props
			// 
			this.props.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
			this.props.Dock = System.Windows.Forms.DockStyle.Fill;
			this.props.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.props.Location = new System.Drawing.Point(0, 0);
			this.props.Name = "props";
			this.props.Size = new System.Drawing.Size(800, 440);
			this.props.TabIndex = 0;
			// 
			// FormProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 440);
			this.Controls.Add(this.props);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormProperties";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormProperties";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
