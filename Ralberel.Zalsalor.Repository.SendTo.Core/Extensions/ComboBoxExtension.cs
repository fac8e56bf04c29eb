/*
 * Converts employees and work types into combo box rows and back. The source object is passed to
 * the row, and the reverse conversion reads it from the row's Tag and overwrites its initials or
 * code with the row's value.
 */
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	static class ComboBoxExtension
	{
		public static ComboBoxRow ToRow(this Employee employee)
		{
			var row = new ComboBoxRow(employee)
			{
				Name = employee.Navn,
				Value = employee.Initialer,
			};
			return row;
		}
		public static ComboBoxRow ToRow(this WorkType worktype)
		{
			var row = new ComboBoxRow(worktype)
			{
				Name = worktype.Text,
				Value = worktype.Code,
			};
			return row;
		}
		
		public static Employee ToEmployee(this ComboBoxRow row)
		{
			// The cast fails with InvalidCastException if the row was not built from an Employee.
			var employee = (Employee)row.Tag;
			employee.Initialer = row.Value;
			return employee;
		}

		public static WorkType ToWorktype(this ComboBoxRow row)
		{
			var worktype = (WorkType)row.Tag;
			worktype.Code = row.Value;
			return worktype;
		}
	}
}
