/*
 * Runs the same checks against two builds of the MyLicenses forms, reached through the extern
 * aliases v1 and v2. The data is a sample Licenses.xml beside the test assembly. Properties builds
 * the chosen build's FormProperties for one row, and Shown reads a property value through
 * TypeDescriptor from that form's PropertyGrid. The renewal test moves the working directory to a
 * temporary copy, because MainForm reads and writes Licenses.xml relative to it. Parallel runs are
 * disabled for the assembly so that no other test sees the changed directory.
 */
extern alias v1;
extern alias v2;

using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyLicenses.Tests
{
    public class MyLicensesTests
    {
        static readonly string SampleLicenses = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licenses.xml");

        /// <summary>
        /// Only the first table is returned, and the tests pick rows by position, so they depend on
        /// the row order of the sample.
        /// </summary>
        static DataTable ReadLicenses(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            return ds.Tables[0];
        }

        /// <summary>
        /// Version 1 selects the v1 build, and any other value selects v2.
        /// </summary>
        static Form Properties(int version, DataRow dr)
        {
            return version == 1 ? (Form)new v1::MyLicenses.FormProperties(dr) : new v2::MyLicenses.FormProperties(dr);
        }

        // The value that the property grid shows for the named property.
        static object Shown(Form properties, string name)
        {
            // The PropertyGrid is taken to be the form's first control, and the cast throws if it
            // is not.
            object shown = ((PropertyGrid)properties.Controls[0]).SelectedObject;
            return TypeDescriptor.GetProperties(shown)[name].GetValue(shown);
        }

        [Theory, InlineData(1), InlineData(2)]
        public void Properties_decodes_a_single_license(int version)
        {
            // Row 0 of the sample is a single license ending on 2027-06-30.
            Form form = Properties(version, ReadLicenses(SampleLicenses).Rows[0]);
            Assert.Equal("Computer / MAC Address", Shown(form, "Allowedkinds"));
            Assert.Equal((byte)3, Shown(form, "Tolerance"));
            Assert.Equal("2.x", Shown(form, "Version"));
            Assert.Equal("0x00000000000000FF", Shown(form, "SoftwareId"));
            // The expected date goes through ToString, so the comparison holds under any culture.
            Assert.Equal(new DateTime(2027, 6, 30).ToString(), Shown(form, "EndOfSubscription"));
            Assert.Equal(true, Shown(form, "Persist"));
            Assert.Equal(1001u, Shown(form, "Number"));
        }

        [Theory, InlineData(1), InlineData(2)]
        public void Properties_decodes_a_multiple_license(int version)
        {
            DataTable licenses = ReadLicenses(SampleLicenses);
            // Row 1 is an unlimited site license with three activations.
            Form site = Properties(version, licenses.Rows[1]);
            Assert.Equal("Unlimited (Site)", Shown(site, "LicenseCount"));
            Assert.Equal("Site / User", Shown(site, "AllowedKinds"));
            Assert.Equal("x.y", Shown(site, "Version"));
            Assert.Equal("0xFFFFFFFFFFFFFFFF", Shown(site, "SoftwareId"));
            Assert.Equal((ushort)90, Shown(site, "ActivationPeriod"));
            Assert.Equal(3, Shown(site, "ActivatedLicenses"));

            // Row 2 is a permanent license for 25 seats that has not been activated.
            Form permanent = Properties(version, licenses.Rows[2]);
            Assert.Equal("25", Shown(permanent, "LicenseCount"));
            Assert.Equal("Permanent License", Shown(permanent, "EndOfSubscription"));
            Assert.Equal(false, Shown(permanent, "Activated"));
        }

        [Theory, InlineData(1), InlineData(2)]
        public void Renew_suggests_one_year_after_the_end_of_subscription(int version)
        {
            DataRow dr = ReadLicenses(SampleLicenses).Rows[0];
            // The suggested date, 2028-06-30, is one year after row 0's end of 2027-06-30.
            DateTimePicker picker = version == 1 ? new v1::MyLicenses.FormRenew(dr).dateTimePickerNew : new v2::MyLicenses.FormRenew(dr).dateTimePickerNew;
            Assert.Equal(new DateTime(2028, 6, 30), picker.Value);
        }

        [Fact]
        public void MainForm_saves_a_renewal_that_Properties_then_shows()
        {
            // A random folder name keeps each run away from earlier copies.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.Copy(SampleLicenses, Path.Combine(folder, "Licenses.xml"));
            string previous = Environment.CurrentDirectory;
            // The MainForm constructor and Renew both use Licenses.xml in the working directory,
            // so they act on the copy.
            Environment.CurrentDirectory = folder;
            try
            {
                v1::MyLicenses.MainForm main = new v1::MyLicenses.MainForm();
                // Renew keeps only whole days counted from dtProtector, so the 10:30 time is
                // dropped and the saved value is midnight of 2029-03-15.
                main.Renew(((DataTable)main.gridLicenses.DataSource).Rows[0], new DateTime(2029, 3, 15, 10, 30, 0));
            }
            finally
            {
                // The finally block restores the directory even when the constructor or Renew
                // throws.
                Environment.CurrentDirectory = previous;
            }

            DataRow saved = ReadLicenses(Path.Combine(folder, "Licenses.xml")).Rows[0];
            Assert.Equal(new DateTime(2029, 3, 15), saved["EndOfSubscription"]);
            // The Properties form decodes the saved row to the same date, which shows that the
            // Infos bytes agree with the EndOfSubscription column.
            Assert.Equal(new DateTime(2029, 3, 15).ToString(), Shown(Properties(1, saved), "EndOfSubscription"));
            Directory.Delete(folder, true);
        }
    }
}
