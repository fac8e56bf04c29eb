/*
 * Wraps an employee or a work type as a serializable combo-box entry, keeping the source object in
 * Tag and showing Name as its text; arrays of these rows are stored in ViewSettings.
 */
using System;
using Repository = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    [Serializable]
    public class ComboBoxRow : IComboBoxItem
    {
        /// <summary>
        /// Value starts as an empty string, matching its DefaultValue attribute, while Name stays
        /// null until set, so ToString returns null for an unnamed row.
        /// </summary>
        private string m_value = string.Empty;
        private string m_name;

        public ComboBoxRow(Employee employee)
        {
            this.Tag = employee;
        }

        public ComboBoxRow(WorkType worktype)
        {
            this.Tag = worktype;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public object Tag { get; set; }

        [System.ComponentModel.DefaultValue("")]
        public string Value { get { return this.m_value; } set { this.m_value = value; } }
        public string Name { get { return this.m_name; } set { this.m_name = value; } }
    }
}
