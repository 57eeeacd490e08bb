/*
 * Dialog for choosing a new end-of-subscription date for one license row. It shows the row's
 * current date and product key, then presets the picker one year past the date encoded in Infos.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace MyLicenses
{
    public partial class FormRenew : Form
    {
        public FormRenew()
        {
            InitializeComponent();
        }

        public FormRenew(DataRow dr): this()
        {

            this.Text = string.Format("Renew - {0}", dr["Id"]);
            txtCurrentEOS.Text = dr["EndOfSubscription"].ToString();
            txtProductKey.Text = dr["ProductKey"].ToString();

            byte[] b = ((Guid)dr["Infos"]).ToByteArray();
            // Same offset-10 day count as FormProperties, but zero is not treated as permanent
            // here; it yields the base date itself.
            UInt32 eos = Utilities.ReadUInt16(b, 10);
            DateTime date = MainForm.dtProtector.AddDays(eos);

            //one year after current end of subscription
            dateTimePickerNew.Value = date.AddYears(1);
        }
    }
}
