using System;
using System.Data;
using System.Windows.Forms;

namespace MyLicenses
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Day zero of the end-of-subscription day count held in Infos bytes 10-11.
        /// </summary>
        public static DateTime dtProtector = new DateTime(2000, 1, 1);

        // Like the keyset, the licenses file is read from the working directory.
        const string LicensesFile = "Licenses.xml";

        DataSet licenses = new DataSet();

        public MainForm()
        {
            InitializeComponent();

            try
            {
                licenses.ReadXml(LicensesFile);
                gridLicenses.DataSource = licenses.Tables[0];
            }
            catch
            {
                MessageBox.Show("Could not open the licenses file " + LicensesFile);
            }
        }

        DataRow SelectedRow
        {
            get { return gridLicenses.CurrentRow == null ? null : ((DataRowView)gridLicenses.CurrentRow.DataBoundItem).Row; }
        }

        private void btProperties_Click(object sender, EventArgs e)
        {
            DataRow dr = SelectedRow;
            if (dr != null)
                new FormProperties(dr).ShowDialog(this);
        }

        private void btRenew_Click(object sender, EventArgs e)
        {
            DataRow dr = SelectedRow;
            if (dr == null)
                return;

            FormRenew form = new FormRenew(dr);
            if (form.ShowDialog(this) == DialogResult.OK)
                Renew(dr, form.dateTimePickerNew.Value);
        }

        /// <summary>
        /// Sets the row's end of subscription to the given day and saves the licenses file.
        /// </summary>
        internal void Renew(DataRow dr, DateTime date)
        {
            ushort days = (ushort)(date - dtProtector).Days;
            byte[] b = ((Guid)dr["Infos"]).ToByteArray();
            Utilities.Write(b, 10, days);
            dr["Infos"] = new Guid(b);
            dr["EndOfSubscription"] = dtProtector.AddDays(days);
            licenses.WriteXml(LicensesFile, XmlWriteMode.WriteSchema);
        }
    }
}
