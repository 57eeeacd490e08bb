/*
 * Renewal dialog for one license row. It shows the current end of subscription and the product key
 * read-only, and proposes a new date one year after the stored end date. The picker is internal so
 * the calling code can read the chosen date.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PririDex.dotNetProtector.CloudLicensing;

namespace MyLicenses
{
    public partial class FormRenew : Form
    {
        public FormRenew()
        {
            InitializeComponent();
        }

        public FormRenew(DataRow dr)
            : this()
        {
            Text = string.Format("Renew - {0}", dr["Id"]);
            txtCurrentEOS.Text = dr["EndOfSubscription"].ToString();
            txtProductKey.Text = dr["ProductKey"].ToString();
            byte[] b = ((Guid)dr["Infos"]).ToByteArray();
            // Unlike the properties form, a day count of zero gets no special case here, so a
            // permanent license proposes one year after MainForm.dtProtector itself.
            uint days = Utilities.ReadUInt16(b, 10);
            DateTime dt = MainForm.dtProtector.AddDays(days);
            dateTimePickerNew.Value = dt.AddYears(1);
        }
    }
}
